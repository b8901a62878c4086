/*
 * Receives simulation control from outside: referenced-variable updates, single steps, a settable
 * running flag and a reset.
 */
using System;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Simulation
{
    public interface ISimulationStatusListener
    {
        void UpdateReferencedVariable(Guid variable, object value);
        void ExecuteStep();
        bool IsRunning { get; set; }
        void Reset();
    }
}
