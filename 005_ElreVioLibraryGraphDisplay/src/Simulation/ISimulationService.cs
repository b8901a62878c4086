/*
 * Describes a simulation to its clients through its running state and events for execution state,
 * steps, screen changes and variable changes. Clients can also trigger button actions and push
 * variable values to the host.
 */
using System;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Simulation
{
    public interface ISimulationService
    {
        bool IsRunning { get; }
        event EventHandler<EventArgs> ExecutionStateChanged;
        event EventHandler<EventArgs> StepExecuted;
        event EventHandler<ScreenChangedEventArgs> ScreenChanged;
        event EventHandler<VaribleEventArgs> VariablesChanged;

        void ExecuteAction(int buttonId, ExecutableAction.ActionEvent eventType);
        void UpdateHostWithVariableValue(Guid variable, object value);
        Guid CurrentScreen { get; set; }
    }
}
