/*
 * Controls a simulation's lifecycle: starting it from tree node groups, a read-only transition
 * repository and variables, then stopping, resetting and showing its view.
 */
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;
using System.Collections.Generic;

namespace ElreVio.LibraryGraphDisplay.Simulation
{
    public interface ISimulationManager
    {
        void StartSimulation(IEnumerable<ITreeNode> groups, IReadOnlyTransitionRepository transitionRepository, IEnumerable<GraphicInterfaces.IVariable> variables);
        void StopSimulation();
        void ResetSimulation();
        void ShowView();
        /// <summary>
        /// The service is exposed only through its status-listener interface.
        /// </summary>
        ISimulationStatusListener Service { get; }
    }
}
