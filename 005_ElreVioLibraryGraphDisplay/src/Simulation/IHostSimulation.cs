/*
 * Declares what a simulation needs from its host: setting a variable's value by Guid and adding a
 * view command with a description, image and id.
 */
using System;
using System.Drawing;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;

namespace ElreVio.LibraryGraphDisplay.Simulation
{
    public interface IHostSimulation
    {
        void UpdateVariable(Guid variable, object value);
        void AddSimulationWindowViewCommand(string description, System.Drawing.Image image, Guid id);
    }
}
