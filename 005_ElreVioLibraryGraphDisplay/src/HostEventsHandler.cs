namespace ElreVio.LibraryGraphDisplay
{
    using System;
    using System.Linq;

    using ElreVio.GraphicInterfaces;
    using ElreVio.LibraryGraphDisplay.Classes;
    using ElreVio.LibraryGraphDisplay.ControlsProperties;
    using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;
    using ElreVio.LibraryGraphDisplay.ExternalVariables;
    using ElreVio.LibraryGraphDisplay.ScreensTransitions;
    using ElreVio.LibraryGraphDisplay.Simulation;

    using CommandProcessor;

    using ProgramRelayFbd.Messages.Events;
    using ProgramRelayFbd.Messages.Events.Simulator;

    /// <summary>
    ///     Sets handlers of messages from <see cref="VisualizationEditor" /> to visualization framework.
    /// </summary>
    internal sealed class HostEventsHandler : IEventHandler
    {
        #region Constructors and Destructors

        /// <summary>
        /// All five collaborators are required, and any null one fails construction at once. Handle
        /// later uses them without null checks.
        /// </summary>
        public HostEventsHandler(
            IVisualizationRoot visualizationRoot,
            TransitionsConsistencyService transitionsConsistencyService,
            IVariablesReferencesManager variablesReferencesManager,
            IReadOnlyTransitionRepository transitionRepository,
            ISimulationManager simulationManager)
        {
            _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
            _transitionsConsistencyService = transitionsConsistencyService
                                             ?? throw new ArgumentNullException(nameof(transitionsConsistencyService));
            _variablesReferencesManager = variablesReferencesManager
                                          ?? throw new ArgumentNullException(nameof(variablesReferencesManager));
            _transitionRepository = transitionRepository
                                    ?? throw new ArgumentNullException(nameof(transitionRepository));
            _simulationManager = simulationManager ?? throw new ArgumentNullException(nameof(simulationManager));
        }

        #endregion

        #region IEventHandler Members

        /// <summary>
        /// Dispatches on the event's runtime type. Event types not listed here are ignored
        /// silently, with no error.
        /// </summary>
        public void Handle(Event @event)
        {
            switch (@event)
            {
                case VariableReferenceRemoved variableReferenceRemoved:
                    OnVariableReferenceRemoved(variableReferenceRemoved);
                    break;

                case VariableNameChangedEvent variableNameChanged:
                    OnVariableNameChanged(variableNameChanged);
                    break;

                case ImpossibilityOfVariableLinkingEvent e:
                    OnVariableLinkingError(e);
                    break;

                case SimulationModeChangedEvent simulationModeChanged:
                    OnSimulationModeChangedEvent(simulationModeChanged);
                    break;

                case VariableValueChangedEvent variableValueChanged:
                    OnVariableValueChanged(variableValueChanged);
                    break;

                case StepWasRunEvent stepWasRun:
                    OnStepWasRunEvent(stepWasRun);
                    break;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A step only runs while a simulation service exists. Before Play or after Stop the step
        /// event does nothing.
        /// </summary>
        private Unit OnStepWasRunEvent(StepWasRunEvent stepWasRun)
        {
            _simulationManager.Service?.ExecuteStep();
            return Unit.Instance;
        }

        /// <summary>
        /// Play creates the simulation only when no service exists yet. If one already exists, Play
        /// changes its running flag instead, so a second Play never restarts it.
        /// </summary>
        private Unit OnSimulationModeChangedEvent(SimulationModeChangedEvent simulationModeChanged)
        {
            switch (simulationModeChanged.Mode)
            {
                case SimulationMode.Stop:
                    _simulationManager.StopSimulation();
                    break;

                case SimulationMode.Pause:
                    if (_simulationManager.Service != null)
                    {
                        _simulationManager.Service.IsRunning = false;
                    }

                    break;

                case SimulationMode.Play:
                    if (_simulationManager.Service == null)
                    {
                        // The simulation is built from the current screen groups, transitions and
                        // variables. Changes made to these after the start are not re-read here.
                        _simulationManager.StartSimulation(
                            _visualizationRoot.ScreenGroups,
                            _transitionRepository,
                            _variablesReferencesManager.Variables);
                    }
                    else
                    {
                        _simulationManager.Service.IsRunning = true;
                    }

                    break;

                case SimulationMode.Reset:
                    _simulationManager.ResetSimulation();
                    break;
            }

            return Unit.Instance;
        }

        /// <summary>
        /// Value updates are dropped while no simulation runs. Every value in the event is pushed
        /// in order, and an empty list changes nothing.
        /// </summary>
        private Unit OnVariableValueChanged(VariableValueChangedEvent variableValueChanged)
        {
            if (_simulationManager.Service == null)
            {
                return Unit.Instance;
            }

            foreach (VariableValue variableValue in variableValueChanged.Values)
            {
                _simulationManager.Service.UpdateReferencedVariable(
                    variableValue.VariableUniqueId,
                    variableValue.Value);
            }

            return Unit.Instance;
        }

        /// <summary>
        /// A variable that could not be linked is unbound the same way as a removed reference.
        /// Unlike removal, the property's transition is kept.
        /// </summary>
        private Unit OnVariableLinkingError(ImpossibilityOfVariableLinkingEvent ev)
        {
            RemoveVariableFromProperty(ev.TargetUniqueId, ev.VariableUniqueId);
            return Unit.Instance;
        }

        private Unit OnVariableNameChanged(VariableNameChangedEvent variableNameChanged)
        {
            _variablesReferencesManager.ChangeVariableName(variableNameChanged.VariableUniqueId, variableNameChanged.Name);
            return Unit.Instance;
        }

        /// <summary>
        /// The variable is unbound first and then any transition keyed by the same property id is
        /// dropped. Both steps use the target id as the property id.
        /// </summary>
        private Unit OnVariableReferenceRemoved(VariableReferenceRemoved ev)
        {
            RemoveVariableFromProperty(ev.TargetUniqueId, ev.VariableUniqueId);
            _transitionsConsistencyService.RemoveTransition(ev.TargetUniqueId);
            return Unit.Instance;
        }

        /// <summary>
        /// Searches every interactive element on every screen for the first property with this id.
        /// If none matches, the switch below finds null and does nothing.
        /// </summary>
        private void RemoveVariableFromProperty(Guid propertyId, Guid variableId)
        {
            BasePropertyElement propertyElement =
                _visualizationRoot.Screens.SelectMany(s => s.InteractiveElements).SelectMany(c => c.Properties)
                    .OfType<BasePropertyElement>().FirstOrDefault(p => p.Id == propertyId);

            Unit RemoveSingleVarialbeBinding(PropertyVariable property)
            {
                // A single-variable property holds one binding, so the variable id is not checked.
                // The binding is replaced with the shared empty variable.
                property.SetValue(EmptyVariable.Instance, true, false);
                return Unit.Instance;
            }

            Unit RemoveVariableAction(PropertyActionGroup property, Guid e)
            {
                // An action group can hold several variables, so only the given id is removed. A
                // value that is not a variable container is left unchanged.
                if (property.Value is IVariableContainer variableContainer)
                {
                    variableContainer.RemoveVariables(e.ToEnumerable());
                }

                return Unit.Instance;
            }

            switch (propertyElement)
            {
                case PropertyVariable propertyVariable:
                    RemoveSingleVarialbeBinding(propertyVariable);
                    break;

                case PropertyActionGroup propertyActionGroup:
                    RemoveVariableAction(propertyActionGroup, variableId);
                    break;
            }
        }
        #endregion

        private readonly IVisualizationRoot _visualizationRoot;
        private readonly TransitionsConsistencyService _transitionsConsistencyService;
        private readonly IVariablesReferencesManager _variablesReferencesManager;
        private readonly IReadOnlyTransitionRepository _transitionRepository;
        private readonly ISimulationManager _simulationManager;
    }
}
