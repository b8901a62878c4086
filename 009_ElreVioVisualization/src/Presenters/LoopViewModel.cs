/*
 * Presents a loop as a tree node with an editable name and description, and keeps its child screen
 * view models in step with the screen shapes on the loop document's active layer. Adding a child
 * places its shape below the current last shape, subscribes to the shape's transition and content
 * events, and redraws it. Removing a child first strips the shape's transitions and their variable
 * references, then takes the shape off the layer and shifts every lower shape up. Transition
 * events add or remove connectors through the shape manager. Invalid names are recorded in an
 * error map read through IDataErrorInfo, and NameChanging subscribers may veto a rename.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Entities;
using ElreVio.Visualization.Helper;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Presenters
{
    internal sealed class LoopViewModel : BaseVisualizationItemViewModel, IOrderable, ISerializationSectionFactory, IDataErrorInfo
    {
        #region Fields
        /// <summary>
        /// Section name passed with the loop when CreateSerializationSection builds its section.
        /// </summary>
        internal const string SectionName = "Loop";

        private readonly Loop _loop;
        private readonly ITreeNodeDescription _parentNode;
        /// <summary>
        /// Tree children of this node; its ListChanging and ListChanged events drive removal and
        /// placement of the matching shapes on the document.
        /// </summary>
        private readonly SourceList<ITreeNodeDescription> _children;
        private readonly List<ICommandDescription> _contextMenuCommands;
        /// <summary>
        /// Positions shapes and creates or removes transition connectors on this loop's document.
        /// </summary>
        private readonly ManagerScreenShapes _managerScreenShapes;
        /// <summary>
        /// Validation messages keyed by property name, returned by the indexer; only the Name
        /// setter writes to it.
        /// </summary>
        private readonly Dictionary<string, string> _errors;

        /// <summary>
        /// Starts as the shared empty command, which lets the DefaultCommand setter tell whether a
        /// real command was already assigned.
        /// </summary>
        private ITreeNodeCommand _defaultCommand = EmptyTreeNodeCommand.Instance;

        /// <summary>
        /// Vertical gap between stacked screen shapes; removing a shape shifts lower shapes by
        /// OffsetY * -3, that is 90 units up.
        /// </summary>
        internal const float OffsetY = 30;
        public event Action<object, ActionEventArgs<string>> NameChanging;

        #region ITreeNodeDescription Members

        [Browsable(false)]
        public ITreeNodeCommand DefaultCommand
        {
            get => _defaultCommand;
            set
            {
                // Only one assignment is accepted: once a real command replaces the empty
                // sentinel, any further set throws.
                if(!ReferenceEquals(_defaultCommand, EmptyTreeNodeCommand.Instance))
                    throw new InvalidOperationException();

                _defaultCommand = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        [Browsable(false)]
        public List<ICommandDescription> ContextMenuCommands
        {
            get => _contextMenuCommands;
            set
            {
                if(value == null)
                    throw new ArgumentNullException(nameof(value));

                // Copies into the existing list so the instance handed out by the getter and
                // GetContextMenuCommands stays current.
                _contextMenuCommands.Clear();
                _contextMenuCommands.AddRange(value);
            }
        }
        #endregion

        #region Properties.Editable
        [MyCategory(nameof(Properties.Resources.String1))]
        [MyDisplayName(nameof(Properties.Resources.String2))]
        public string Name
        {
            get => _loop.Name;
            set
            {
                // A blank name does not throw: it records an error for the grid to show and leaves
                // the stored name unchanged.
                if(string.IsNullOrWhiteSpace(value))
                {
                    _errors[nameof(Name)] = Properties.Resources.ScreenGroupNameMustNotBeEmpty;
                    return;
                }

                _errors.Remove(nameof(Name));

                // An unchanged name, compared with the current culture, skips the event; otherwise
                // subscribers may cancel and the name is kept.
                if(string.Equals(_loop.Name, value, StringComparison.CurrentCulture) || FireNameChanging(value))
                {
                    _loop.Name = value;
                    // The tree shows Text, which reads the loop name, so this notification updates
                    // the node caption.
                    OnPropertyChanged("Text");
                }
            }
        }

        // ReSharper disable once UnusedMemberInSuper.Local
        private bool ShouldSerializeName()
        {
            return false;
        }

        [MyCategory(nameof(Properties.Resources.String1))]
        [MyDisplayName(nameof(Properties.Resources.String13))]
        public string EditableDescription
        {
            get => _loop.Description;
            set => _loop.Description = value;
        }

        // ReSharper disable once UnusedMemberInSuper.Local
        private bool ShouldSerializeDescription()
        {
            return false;
        }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Existing shapes get event subscriptions here, but no child view models are created for
        /// them in this constructor.
        /// </summary>
        public LoopViewModel(Loop loop, ITreeNodeDescription parentNode)
        {
            _loop = loop;
            _parentNode = parentNode;
            _children = new SourceList<ITreeNodeDescription>();
            _contextMenuCommands = new List<ICommandDescription>();
            _managerScreenShapes = new ManagerScreenShapes(loop.Document);
            _errors = new Dictionary<string, string>();

            _children.ListChanged += OnChildrenListChanged;
            _children.ListChanging += OnChildrenListChanging;

            // Subscribes to every screen shape already on the active layer, so their transition
            // and content changes are handled like those of shapes added later.
            var screenShapes = _loop.Document.ActiveLayer.Nodes.OfType<ScreenBaseShape>();

            foreach(var screenShape in screenShapes)
            {
                AttachToScreenShapeEvents(screenShape);
            }
        }
        #endregion

        #region Methods
        public LoopStoreModel CreateLoopStoreModel()
        {
            return LoopStoreModel.From(_loop.CreateSnapshot());
        }

        /// <summary>
        /// Reacts only to deletions. It looks up the item at the deleted index through
        /// GetOriginalItems and throws if that item is not a ScreenViewModel.
        /// </summary>
        private void OnChildrenListChanging(object o, ActionEventArgs<ListChangedEventArgs> e)
        {
            if(e.Value.ListChangedType != ListChangedType.ItemDeleted)
                return;

            var screenViewToRemove = _children
                .GetOriginalItems()
                .ElementAtOrDefault(e.Value.NewIndex)
                as ScreenViewModel;

            if(screenViewToRemove == null)
                throw new InvalidOperationException();

            OnRemovingScreenViewModel(screenViewToRemove);
        }

        /// <summary>
        /// On ItemAdded, it places the new child's shape, awaits its redraw, then refreshes every
        /// view. All other change types are ignored.
        /// </summary>
        private async void OnChildrenListChanged(object sender, ListChangedEventArgs e)
        {
            switch(e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    var screenViewModel = _children.ElementAtOrDefault(e.NewIndex) as ScreenViewModel;
                    if(screenViewModel == null)
                        throw new InvalidOperationException();

                    var shape = screenViewModel.Shape;

                    // Placement runs before the redraw. The new shape is not yet on the layer, so
                    // AddScreenShape measures against the previous last shape.
                    AddScreenShape(shape);
                    await shape.UpdateScreenShape();
                    _loop.Document.SmartRefreshAllViews();
                    break;
                default:
                    break;
            }
        }

        internal bool RemoveScreenViewModels(IEnumerable<ScreenViewModel> screenViewModels)
        {
            // All stops at the first false result, so later view models in the sequence are not
            // removed.
            return screenViewModels.All(RemoveScreenViewModel);
        }

        internal bool RemoveScreenViewModel(ScreenViewModel screenViewModel)
        {
            return _children.Remove(screenViewModel);
        }

        /// <summary>
        /// Transitions are cleared while the shape is still on the layer; event handlers are
        /// detached only after the shape is removed.
        /// </summary>
        private void OnRemovingScreenViewModel(ScreenViewModel screenViewModel)
        {
            var document = _loop.Document;

            var shape = document.ActiveLayer.Nodes.
                OfType<ScreenBaseShape>().
                FirstOrDefault(item => screenViewModel.Equals(item.ScreenProperty.Screen));

            // If no shape on the layer shows this screen, the method returns without clearing the
            // view model's variable references.
            if(shape == null)
                return;

            RemoveScreenShape(shape, document);

            document.ActiveLayer.RemoveChild(shape);

            DetachFromScreenShapeEvents(shape);
            screenViewModel.RemoveAllVariableReferences();
        }

        private void RemoveScreenShape(ScreenBaseShape shape, NDrawingDocument document)
        {
            // The Y position and the shapes below it are captured before any removal, so they can
            // be shifted into the gap afterwards.
            var y = shape.Location.Y;
            var shapesToMove = document.ActiveLayer.Nodes.OfType<ScreenBaseShape>().Where(item => item.Location.Y > y).ToList();

            // Event sinks of the document and of every view stay paused while transitions are
            // removed, and both are resumed after the loop.
            document.EventSinkService.Pause();

            // Takes a copy first, because the loop removes each transition from its parent list.
            var transitions = new List<TransitionToScreen>(shape.GetAllTransitions());
            var drawingViews = _loop.Document.Views.
                Cast<NDrawingView>().
                ToList();

            drawingViews.ForEach(item => item.EventSinkService.Pause());

            foreach(var transition in transitions)
            {
                transition.ParentListTransitions.RemoveTransition(transition);

                foreach(var variableDescriptor in GetVariableDescriptors(transition))
                {
                    variableDescriptor.RemoveAllVariableReferences(transition);
                }
            }

            drawingViews.ForEach(item => item.EventSinkService.Resume());

            document.EventSinkService.Resume();

            // Example: with OffsetY 30, each shape below moves by -90 in Y.
            if(shapesToMove.Count > 0)
                _managerScreenShapes.MoveTo(shapesToMove, OffsetY * -3);
        }

        internal void MoveShapeToOwnCollection(ScreenBaseShape shape, int position)
        {
            // Reorders within this loop through the shape manager, then refreshes every view.
            _managerScreenShapes.MoveToPosition(shape, position);
            _loop.Document.SmartRefreshAllViews();
        }

        internal void MoveShapeToAnotherCollection(ScreenBaseShape shape, LoopViewModel anotherLoop, int position)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Yields zero, one or two descriptors: the condition first, then the screen number, each
        /// only when its value is a variable descriptor.
        /// </summary>
        private static IEnumerable<IVariableDescriptor> GetVariableDescriptors(TransitionToScreen transition)
        {
            if(transition.Condition.Value is IVariableDescriptor condition)
                yield return condition;

            if(transition.NumberScreen.Value is IVariableDescriptor screenNumber)
                yield return screenNumber;
        }

        private void AddScreenShape(ScreenBaseShape shape)
        {
            var document = _loop.Document;

            // Takes the last shape in NodeCoordinatesComparer order. Example: last bounds X=10,
            // Bottom=200 place the new shape at (10, 230). If the layer has no screen shapes, the
            // new shape keeps its own location.
            var lastShape = GetScreenShapes().LastOrDefault();

            if(lastShape != null)
            {
                var shapeBounds = lastShape.Bounds;
                shape.Location = new NPointF(shapeBounds.X, shapeBounds.Bottom + OffsetY);
            }

            document.ActiveLayer.AddChild(shape);

            AttachToScreenShapeEvents(shape);
        }

        private void DetachFromScreenShapeEvents(ScreenBaseShape screenShape)
        {
            // Must mirror AttachToScreenShapeEvents exactly. The cast throws InvalidCastException
            // if the shape carries another property type.
            var screenProperty = (ScreenShapeProperty)screenShape.ScreenProperty;
            screenProperty.Transitions.TransitionsChanged -= OnTransitionsChanged;
            screenProperty.Screen.ScreenContentChanged -= OnScreenContentChanged;
        }

        private void AttachToScreenShapeEvents(ScreenBaseShape screenShape)
        {
            var screenProperty = (ScreenShapeProperty)screenShape.ScreenProperty;
            screenProperty.Transitions.TransitionsChanged += OnTransitionsChanged;
            screenProperty.Screen.ScreenContentChanged += OnScreenContentChanged;
        }

        /// <summary>
        /// Finds, by reference, the child whose shape shows the sending screen. It throws if no
        /// child view model owns that screen; otherwise it redraws the shape and refreshes the
        /// views.
        /// </summary>
        private async void OnScreenContentChanged(object sender, EventArgs eventArgs)
        {
            var shape = _children.
                OfType<ScreenViewModel>().
                Select(item => item.Shape).
                FirstOrDefault(item => ReferenceEquals(item.ScreenProperty.Screen, sender));

            if(shape == null)
                throw new InvalidOperationException();

            await shape.UpdateScreenShape();
            _loop.Document.SmartRefreshAllViews();
        }

        private void OnTransitionsChanged(object sender, TransitionsChangedEventArgs e)
        {
            // The sender's Owner is taken to be the screen shape whose transitions changed.
            var shape = (ScreenBaseShape)((ListTransitions)sender).Owner;

            switch(e.TransitionActions)
            {
                case TransitionActions.AddTransition:
                    _managerScreenShapes.AddConnector(shape, e.Transition);
                    break;
                // Both removal kinds drop the transition's connector with view event sinks paused;
                // transition actions not listed here are ignored.
                case TransitionActions.RemoveTransition:
                case TransitionActions.RemoveConnector:
                    var drawingViews = _loop.Document.Views.
                        Cast<NDrawingView>().
                        ToList();

                    drawingViews.ForEach(item => item.EventSinkService.Pause());
                    _managerScreenShapes.RemoveTransitionConnector(e.Transition);
                    drawingViews.ForEach(item => item.EventSinkService.Resume());
                    break;
            }
        }

        internal ScreenViewModel FindScreenViewModel(ScreenBaseShape shape)
        {
            var screen = shape.ScreenProperty.Screen;

            // Cast throws InvalidCastException if any child is not a ScreenViewModel; a match is
            // decided by the view model's Equals against the screen, and null is returned when
            // none matches.
            return _children.
                Cast<ScreenViewModel>().
                FirstOrDefault(item => item.Equals(screen));
        }
        #endregion

        #region BaseVisualizationItemViewModel Members

        [Browsable(false)]
        public override string Text
        {
            get => _loop.Name;
            // Renaming through the tree goes through Name, so the same validation and veto apply.
            set => Name = value;
        }

        [Browsable(false)]
        public override Image Image => Properties.Resources.Group_16;

        [Browsable(false)]
        public override string Description => _loop.Description;

        [Browsable(false)]
        public override ITreeNodeDescription Parent => _parentNode;

        [Browsable(false)]
        public override BindingList<ITreeNodeDescription> Children => _children;

        public override IEnumerable<ICommandDescription> GetContextMenuCommands()
        {
            return _contextMenuCommands;
        }

        public override ITreeNodeCommand GetDefaultCommand()
        {
            return _defaultCommand;
        }

        public override bool CanMoveTo(ITreeNodeDescription parent, int position)
        {
            // Loop nodes never accept a move in the tree.
            return false;
        }

        public override NDrawingDocument GetDocument()
        {
            return _loop.Document;
        }
        #endregion

        #region IOrderable Members
        [Browsable(false)]
        public int Order => 0;
        #endregion

        /// <summary>
        /// Returns true when there are no subscribers; otherwise the rename proceeds unless a
        /// handler set Canceled.
        /// </summary>
        private bool FireNameChanging(string newValue)
        {
            var handler = NameChanging;

            if(handler == null)
                return true;

            var e = new ActionEventArgs<string>(newValue);
            handler(this, e);

            return !e.Canceled;
        }

        #region ISerializationSectionFactory Members
        public SerializationSection CreateSerializationSection()
        {
            return new SerializationSection(_loop, SectionName);
        }
        #endregion

        /// <summary>
        /// Lazy query: each enumeration reads the active layer again and sorts with
        /// NodeCoordinatesComparer.
        /// </summary>
        public IEnumerable<ScreenBaseShape> GetScreenShapes()
        {
            return _loop.Document.ActiveLayer.Nodes.OfType<ScreenBaseShape>().
                OrderBy(item => item, NodeCoordinatesComparer.Instance);
        }

        #region IDataErrorInfo Members
        public string this[string columnName]
        {
            get
            {
                string error;

                // Returns null when no error is recorded for the column, which grids treat as
                // valid.
                if(!_errors.TryGetValue(columnName, out error))
                    return null;

                return error;
            }
        }

        [Browsable(false)]
        public string Error => null; // Не поддерживается.
        #endregion
    }
}
