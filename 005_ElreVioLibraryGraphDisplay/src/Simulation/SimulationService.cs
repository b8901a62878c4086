using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;

namespace ElreVio.LibraryGraphDisplay.Simulation
{
    /// <summary>
    /// The running simulation of the screens: the screen shown, the variables' values the host sends, the
    /// screen's transitions by variable, and the device buttons' actions (a transition, or a value the host
    /// is given for a variable: 1 on Write and Rising, 0 on Falling and Reset, 0 again when a held button
    /// is let go).
    /// </summary>
    internal sealed class SimulationService : ISimulationService, ISimulationStatusListener
    {
        /// <summary>
        /// Pressed and UnPressed read the same "Pressed" group, so letting go runs the press's
        /// actions again, now writing 0. Every ActionEvent needs a key here, or the lookup below
        /// throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<ExecutableAction.ActionEvent, string> PressProperties = new Dictionary<ExecutableAction.ActionEvent, string>
        {
            { ExecutableAction.ActionEvent.Short, "ShortClick" },
            { ExecutableAction.ActionEvent.Long, "LongClick" },
            { ExecutableAction.ActionEvent.Pressed, "Pressed" },
            { ExecutableAction.ActionEvent.UnPressed, "Pressed" },
        };

        private readonly IHostSimulation _host;
        private readonly List<IGraphicScreen> _screens;
        private readonly IReadOnlyTransitionRepository _transitions;
        /// <summary>
        /// Starts as running; no ExecutionStateChanged is raised for this.
        /// </summary>
        private bool _isRunning = true;

        public SimulationService(IHostSimulation host, IEnumerable<IGraphicScreen> screens, IReadOnlyTransitionRepository transitions)
        {
            _host = host;
            _screens = screens.ToList();
            _transitions = transitions;
            // With no screens the current screen is Guid.Empty.
            CurrentScreen = _screens.FirstOrDefault()?.Id ?? Guid.Empty;
        }

        public event EventHandler<EventArgs> ExecutionStateChanged;
        public event EventHandler<EventArgs> StepExecuted;
        public event EventHandler<ScreenChangedEventArgs> ScreenChanged;
        public event EventHandler<VaribleEventArgs> VariablesChanged;

        public Guid CurrentScreen { get; set; }

        public bool IsRunning
        {
            get => _isRunning;
            set
            {
                _isRunning = value;
                ExecutionStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void UpdateReferencedVariable(Guid variable, object value)
        {
            // Raised for every value, before any transition is checked.
            VariablesChanged?.Invoke(this, new VaribleEventArgs(variable, value));
            // Only a transition from the current screen, and only when the value converts to true:
            // 0 does nothing, any other number switches. The first match wins.
            var transition = _transitions.GetTransitionsForScreen(CurrentScreen).OfType<ITransitionByVariable>()
                .FirstOrDefault(t => t.Variable.Id == variable && Convert.ToBoolean(value));
            if (transition != null)
                ShowScreen(transition.Target.Id);
        }

        public void ExecuteStep() => StepExecuted?.Invoke(this, EventArgs.Empty);

        public void ExecuteAction(int buttonId, ExecutableAction.ActionEvent eventType)
        {
            var button = _screens.FirstOrDefault(s => s.Id == CurrentScreen)?.DeviceButtons.FirstOrDefault(b => b.IdOnDevice == buttonId);
            // An unknown button, or one without this press's property, yields no actions.
            var actions = (button?.Properties.FirstOrDefault(p => p.Name == PressProperties[eventType])?.Value as IActionGroup)?.Actions.ToList();
            // A copy, so every action of the group runs even after an earlier one changes the
            // current screen.
            foreach (var action in actions ?? new List<IAction>())
            {
                if (action.Type == ActionType.ScreenTransition && eventType != ExecutableAction.ActionEvent.UnPressed)
                    ShowScreen(action.TargetId);
                else if (action is IActionWithVariable a)
                    UpdateHostWithVariableValue(a.Variable.Id, eventType != ExecutableAction.ActionEvent.UnPressed
                        && (action.Type == ActionType.Write || action.Type == ActionType.Rising) ? 1 : 0);
            }
        }

        public void UpdateHostWithVariableValue(Guid variable, object value) => _host.UpdateVariable(variable, value);

        public void Reset() => ShowScreen(_screens.FirstOrDefault()?.Id ?? Guid.Empty);

        private void ShowScreen(Guid screen)
        {
            // ScreenChanged is raised even when the screen is already shown.
            CurrentScreen = screen;
            ScreenChanged?.Invoke(this, new ScreenChangedEventArgs(screen));
        }
    }
}
