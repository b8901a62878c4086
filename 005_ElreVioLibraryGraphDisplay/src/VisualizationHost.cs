/*
 * Acts as the host side of the visualization. Tree, variable, editor and simulation callbacks
 * either become events published on the event aggregator or become commands sent to the command
 * processor for it to answer. Rename notifications arrive through an MvvmLight messenger
 * subscription made in the constructor and are republished as title events. FreezeEventPublishing
 * suspends event publishing and UnfreezeEventPublishing resumes it; events raised in between are
 * dropped, while commands are still sent. The extension methods at the end translate variable data
 * and variable types between the message contract and the visualization's own types.
 */
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Tree;
using ElreVio.LibraryGraphDisplay.Tree.Commands;
using CommandProcessor;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ElreVio.LibraryGraphDisplay.Messages;
using ElreVio.LibraryGraphDisplay.Simulation;
using ElreVio.GraphicInterfaces;
using VisualizationContext.Messages.Events;
using VisualizationContext.Messages;
using Results = ProgramRelayFbd.Messages.CommandResults;
using Commands = ProgramRelayFbd.Messages.Commands;
using ElreVio.LibraryGraphDisplay.ExternalVariables;

namespace ElreVio.LibraryGraphDisplay
{
    internal class VisualizationHost : IHost, IHostTreeManager, IHostVariableManager, IEditorHost, IHostProject, IHostSimulation
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ICommandProcessor _commandProcessor;

        /// <summary>
        /// While true, PublishEvent discards events instead of queueing them, so nothing is
        /// replayed after unfreezing.
        /// </summary>
        private bool _isFreezed;

        /// <summary>
        /// Путь к устройству
        /// </summary>
        public string DevicePackageLocation { get; }

        /// <summary>
        /// eventAggregator and commandProcessor are null-checked, but messenger is used directly,
        /// so a null messenger throws NullReferenceException on Register.
        /// </summary>
        public VisualizationHost(IEventAggregator eventAggregator, ICommandProcessor commandProcessor, IMessenger messenger, string devicePackageLocation)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _commandProcessor = commandProcessor ?? throw new ArgumentNullException(nameof(commandProcessor));

            messenger.Register<ControlUserNameChangedMessage>(this, OnControlNameChanged);
            // The true argument asks MvvmLight to deliver derived message types as well, so any
            // message implementing IVisualizationNodeNameChangeMessage reaches
            // OnScreenNameChanged.
            messenger.Register<IVisualizationNodeNameChangeMessage>(this, true, OnScreenNameChanged);

            DevicePackageLocation = devicePackageLocation;
        }

        /* IHostTreeManager */

        public void AddChildToNode(ITreeNode nodeToAdd, Guid parentNode, ITreeCommandsRepository repo)
        {
            // The node is converted together with the given commands repository before
            // TreeNodeAdded is published.
            var nodeDescription = InnerTreeToContextTreeConverter.ConvertNode(nodeToAdd, repo);
            PublishEvent(new TreeNodeAdded(nodeDescription, parentNode));
        }

        public void RemoveChildFromNode(ITreeNode childNode, Guid parentNode)
        {
            PublishEvent(TreeNodeRemoved.FromParent(childNode.Id, parentNode));
        }

        public void MoveNode(ITreeNode nodeToMove, Guid targetParent, int position)
        {
            // Unlike the other tree callbacks, this sends a MoveTreeNodeCommand through the
            // command processor instead of publishing an event, and the command's result is
            // ignored.
            _commandProcessor.Handle(new VisualizationContext.Messages.Commands.MoveTreeNodeCommand(nodeToMove.Id, targetParent, position));
        }


        /// <summary>
        /// A read-only reference is bound VariableToExpression and any other is bound
        /// Bidirectional; the property path becomes a single-segment TargetPath.
        /// </summary>
        public void VariableReferenceAddedToProperty(Guid variable, Guid property, string pathToProperty, bool isReadOnly)
        {
            PublishEvent(new VariableLinkedEvent(
                variable,
                property,
                new TargetPath(new[] { pathToProperty }),
                isReadOnly ? VariableBindingDirection.VariableToExpression : VariableBindingDirection.Bidirectional
            ));
        }

        public void VariableReferenceChangedBindingType(Guid variable, Guid property, bool isReadOnly)
        {
            PublishEvent(new VariableReferenceActionChangedEvent(
                variable,
                isReadOnly ? VariableBindingDirection.VariableToExpression : VariableBindingDirection.Bidirectional,
                property
            ));
        }

        public void VariableReferenceRemovedFromProperty(Guid variable, Guid property)
        {
            PublishEvent(new VariableUnlinkedEvent(variable, property));
        }

        public void ElementTitleChanged(Guid element, string title)
        {
            PublishEvent(new TitleChangedEvent(element, title));
        }

        public void OpenEditor(object editor, double scaleValue, Guid treeNode, Guid screen)
        {
            // An ErrorResult is rethrown as its exception, so a failure to open the editor reaches
            // the caller; the scale is narrowed to float.
            if (_commandProcessor.Handle(new Commands.ShowScreenEditorCommand(editor, screen, treeNode, (float)scaleValue))
                is ErrorResult result)
            {
                throw result.Exception;
            }
        }

        public void ElementSelected(Guid id, string title, object element, Guid editor)
        {
            PublishEvent(new ElementSelectedEvent(id, title, element, editor));
        }

        public void UpdateZoomValue(double scale, Guid screen)
        {
            PublishEvent(new EditorScaleChangedEvent((float)scale, screen));
        }

        public void PathToPropertyChanged(Guid property, string newPath)
        {
            PublishEvent(new ElementPropertyPathChangedEvent(property, new TargetPath(new[] { newPath })));
        }

        private void OnScreenNameChanged(IVisualizationNodeNameChangeMessage message)
        {
            // A screen rename also reports the visualization as modified, with affectsProgram at
            // its default of true, while a control rename only publishes the title.
            PublishEvent(new TitleChangedEvent(message.Id, message.Name));
            NotifyOnVisualizationChanges();
        }

        private void OnControlNameChanged(ControlUserNameChangedMessage message)
        {
            PublishEvent(new TitleChangedEvent(message.ControlId, message.Title));
        }

        public object UnwrapObjectFromDropData(object data)
        {
            // Returns null when the processor answers with anything other than a
            // GetRealObjectFromDropDataResult.
            var result = (_commandProcessor.Handle(new Commands.GetRealObjectFromDropDataCommand(data)) as Results.GetRealObjectFromDropDataResult)?.RealObject;
            return result;
        }

        public IVariable GetVariable(Guid id)
        {
            // Guid.Empty is answered with EmptyVariable without asking the processor, and any
            // result other than a GetVariableDescriptorResult also yields EmptyVariable.
            if (Guid.Empty == id)
                return EmptyVariable.Instance;

            if (_commandProcessor.Handle(new Commands.GetVariableDescriptorCommand(id)) is Results.GetVariableDescriptorResult result)
                return result.VariableDescriptor.ToVisualization();

            return EmptyVariable.Instance;
        }

        public IVariable SelectVariable(IEnumerable<VariableType> variableTypes, IVariable current)
        {
            // Select defers ToContract, so an unmapped type throws ArgumentException only when the
            // command's types are enumerated. A null current sends Guid.Empty, and any result
            // other than a SelectVariableResult returns current unchanged.
            var contractTypes = variableTypes.Select(t => t.ToContract());
            var command = new Commands.SelectVariableCommand(contractTypes, current?.Id ?? Guid.Empty);
            if (_commandProcessor.Handle(command) is Results.SelectVariableResult result)
            {
                return result.SelectedVariable.ToVisualization();
            }

            return current;
        }

        /* IHost */

        public void NotifyOnVisualizationChanges(bool affectsProgram = true)
        {
            PublishEvent(new VisualizationModifiedEvent(affectsProgram));
        }

        public void NotifyOnVisualizationError(string errorMessage)
        {
            // The message is wrapped in a new Exception to fit
            // DisplayWarningCommand.FromException.
            _commandProcessor.Handle(Commands.DisplayWarningCommand.FromException(new Exception(errorMessage)));
        }

        public void UpdateUndoRedoState(Guid editor, bool canUndo, bool canRedo)
        {
            // Undo and redo availability go out as two separate events for the same editor, and
            // both are dropped while publishing is frozen.
            PublishEvent(new AvailabilityOfChangeHistoryToUndoEvent(canUndo, editor));
            PublishEvent(new AvailabilityOfChangeHistoryToRedoEvent(canRedo, editor));
        }

        /* IHostSimulation */

        public void UpdateVariable(Guid variable, object value)
        {
            // The value is sent as its ToString text, so a null value throws
            // NullReferenceException before any command is sent.
            _commandProcessor.Handle(new Commands.Simulator.UpdateSimulationVariableCommand(variable, value.ToString()));
        }

        public void AddSimulationWindowViewCommand(string description, System.Drawing.Image image, Guid id)
        {
            _commandProcessor.Handle(new Commands.Simulator.AddSimulationToolbarButtonCommand(description, image, id, -1));
        }

        public void FreezeEventPublishing()
        {
            _isFreezed = true;
        }

        public void UnfreezeEventPublishing()
        {
            _isFreezed = false;
        }

        private void PublishEvent(Event @event)
        {
            // This check runs on every publish, so freezing silences every event-raising member of
            // this class at once.
            if (_isFreezed) return;
            _eventAggregator.Publish(@event);
        }
    }

    public static class HostExtensions
    {
        /// <summary>
        /// The variable's id, name, emptiness flag and type are copied into an ExternalVariable;
        /// the type goes through the contract-to-visualization mapping below, which throws for
        /// unmapped types.
        /// </summary>
        public static IVariable ToVisualization(this ProgramRelayFbd.Messages.VariableData desc)
        {
            return new ExternalVariable(
                desc.UniqueId,
                desc.NameVariable,
                desc.IsEmpty,
                desc.Type.ToVisualization()
                );
        }

        /// <summary>
        /// Date maps to the contract's Datatime member, Global (a transition's variable) to Bool. Types without a mapping throw
        /// ArgumentException.
        /// </summary>
        public static ProgramRelayFbd.Messages.VariableType ToContract(this VariableType type)
        {
            // Global also becomes Bool, so mapping Global to the contract and back yields Bool,
            // not Global.
            return type switch
            {
                VariableType.Bool => ProgramRelayFbd.Messages.VariableType.Bool,
                VariableType.Real => ProgramRelayFbd.Messages.VariableType.Real,
                VariableType.String => ProgramRelayFbd.Messages.VariableType.String,
                VariableType.Date => ProgramRelayFbd.Messages.VariableType.Datatime,
                VariableType.Dint => ProgramRelayFbd.Messages.VariableType.Dint,
                VariableType.Global => ProgramRelayFbd.Messages.VariableType.Bool,
                _ => throw new ArgumentException(type.ToString()),
            };
        }

        public static VariableType ToVisualization(this ProgramRelayFbd.Messages.VariableType type)
        {
            // There is no Global case here, and contract values other than these five throw
            // ArgumentException.
            return type switch
            {
                ProgramRelayFbd.Messages.VariableType.Bool => VariableType.Bool,
                ProgramRelayFbd.Messages.VariableType.Datatime => VariableType.Date,
                ProgramRelayFbd.Messages.VariableType.Real => VariableType.Real,
                ProgramRelayFbd.Messages.VariableType.String => VariableType.String,
                ProgramRelayFbd.Messages.VariableType.Dint => VariableType.Dint,
                _ => throw new ArgumentException(type.ToString()),
            };
        }
    }    
}
