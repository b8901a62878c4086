/*
 * Keeps a screen editor's view models in step with its model and records every change as an
 * undoable history command. Model collection events for add, remove and reset are mirrored into
 * VisualControls, which also sets z-order and the current selection. The selection drives the
 * property grid and the host's selected element. Drag, resize, alignment and z-order commands work
 * on the selected view models, and UpdateModelsForSelectedControls writes the results back into
 * model properties. Copy and paste go through the clipboard in a custom format using the
 * serializer, and undo and redo arrive as messenger messages that each screen filters by model id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.ControlsProperties;
using ElreVio.LibraryGraphDisplay.ControlsProperties.ViewModels;
using ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls;
using ElreVio.LibraryGraphDisplay.Editors.Graphic.DeviceButtons;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Persistency;
using ElreVio.LibraryGraphDisplay.UndoRedo;
using ElreVio.LibraryGraphDisplay.Views;
using ElreVio.LibraryGraphDisplay.WpfExtensions;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using GongSolutions.Wpf.DragDrop;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Editor view model for one screen; the model is the source of truth, and most edits reach
    /// VisualControls only through the model's ControlsChanged event.
    /// </summary>
    internal sealed class VisualEditorViewModel : BaseEditorViewModel
    {
        /// <summary>
        /// Clipboard format name used both to write and to read copied controls; PasteCommand is
        /// enabled only while the clipboard holds data in this format.
        /// </summary>
        internal const string ControlsClipboardCopyFormat = "ElreVio.GraphicalControlFormat";

        private readonly VisualEditorModel _model;
        private ViewModelForPropertyGrid _selectedItem;
        private DeviceButtonsViewModel _selectedDeviceButton;
        /// <summary>
        /// Current selection of visual controls; its CollectionChanged handler is attached in the
        /// constructor and updates the property grid and the IsSelected flags.
        /// </summary>
        private ObservableRangeCollection<VisualControlViewModel> _selectedVisualControls = new ObservableRangeCollection<VisualControlViewModel>();
        /// <summary>
        /// Undo/redo history for this screen, constructed with 50; model-change handlers and
        /// property updates push commands to it, and undo/redo messages replay them.
        /// </summary>
        private readonly ScreenHistoryManager _screenHistoryManager = new ScreenHistoryManager(50);
        private readonly LibraryDragManager _libraryDragManager;
        private readonly IPersistencyModelSerializer _serializer;
        /// <summary>
        /// Number of pastes since the last copy; each paste shifts the pasted controls by 5 times
        /// this count, so repeated pastes do not land on top of each other.
        /// </summary>
        private int _pasteSequentialOperationsWithoutCopying;
        /// <summary>
        /// Cached bounding rectangle of the selection, refreshed after property changes, alignment
        /// and undo/redo.
        /// </summary>
        private Rect _selectionDimension;

        /// <summary>
        /// Snap anchors found during the latest drag step; each DragControls call replaces the
        /// whole set.
        /// </summary>
        public ObservableRangeCollection<Anchor> DragAnchors { get; } = new ObservableRangeCollection<Anchor>();
        
        public VisualEditorViewModel(VisualEditorModel model, IDropAdapter dropAdapter, IHost host, IPersistencyModelSerializer serializer) : base(host, model.Id)
        {
            _model = model;
            // Subscribed before any view models are built, so every later model change passes
            // through OnModelControlsChanged.
            _model.ControlsChanged += OnModelControlsChanged;
            _screenHistoryManager.StateChanged += OnScreenHistoryManagerStateChanged;

            _libraryDragManager = new LibraryDragManager(this, model, dropAdapter);
            DragDropHandler = new ControlViewModelsDropHandler(_model);
            DragEnterCommand = new RelayCommand<DragEventArgs>(_libraryDragManager.NewControlDraggedInFromLibrary);
            DragMoveCommand = new RelayCommand<DragEventArgs>(_libraryDragManager.NewControlDragMoved);
            DragDropCommand = new RelayCommand<DragEventArgs>(_libraryDragManager.NewControlDragCompleted);
            DragLeaveCommand = new RelayCommand(_libraryDragManager.NewControlDragLeft);
            SelectedControlsDraggedCommand = new RelayCommand<SelectedControlsDragArguments>(SelectedControlsDragged);

            // The final true keeps the delegate targets alive, which these commands need because
            // they are built from lambdas and closures.
            DeleteCommand = new RelayCommand(DeleteControls, () => SelectedVisualControls.Count > 0, true);
            CopyCommand = new RelayCommand(CopyControls, () => SelectedVisualControls.Count > 0, true);
            PasteCommand = new RelayCommand(PasteControls, () => Clipboard.ContainsData(ControlsClipboardCopyFormat), true);
            SelectAllCommand = new RelayCommand(SelectAllControls);
            // Throws ArgumentNullException for a missing serializer, after the commands above have
            // already been created.
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));

            // View models follow the model's element order, and only VisualControlModel elements
            // are kept; this order is also the z-order.
            VisualControls = new ObservableRangeCollection<VisualControlViewModel>(
                model.ControlElements.OfType<VisualControlModel>().Select(ViewModelFactory.CreateViewModel));

            // The outline lists controls in reverse, so the topmost control (the last index) comes
            // first.
            OutlineControls = new ObservableRangeCollection<VisualControlViewModel>(VisualControls.Reverse());

            VisualControls.CollectionChanged += (s, e) =>
            {
                // The outline is rebuilt in full on every change to VisualControls, not patched.
                OutlineControls.Clear();
                OutlineControls.AddRange(VisualControls.Reverse());
            };

            // Gives each control a ZIndex equal to its list position before the view is shown.
            UpdateControlsZIndex();

            _selectedVisualControls.CollectionChanged += OnSelectedVisualControlsCollectionChanged;

            var uiMessageService = new MessageBoxDialogService();
            // Each device button view model gets the same message service and the host's device
            // package location.
            var deviceButtons = _model.DeviceButtons.Select(db => new DeviceButtonsViewModel(db, uiMessageService, _host.DevicePackageLocation));
            DeviceButtons = new ObservableCollection<DeviceButtonsViewModel>(deviceButtons);
            DeviceButtons.ForEach(vm => vm.AddHelpLabelToScreen += OnDeviceButtonAddHelpLabel);

            // Alignment needs a reference, so these commands are enabled only when two or more
            // controls are selected.
            ControlsAlignLeftCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByLeft), IsMultySelect, true);
            ControlsAlignMiddleCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByMiddle), IsMultySelect, true);
            ControlsAlignRightCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByRight), IsMultySelect, true);
            ControlsAlignTopCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByTop), IsMultySelect, true);
            ControlsAlignCenterCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByCenter), IsMultySelect, true);
            ControlsAlignBottomCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByBottom), IsMultySelect, true);

            MoveSelectedControlsToTopCommand = new RelayCommand(() => MoveSelectedControls(ZIndexFunctions.MoveAllSelectedToTop),
                () => SelectedVisualControls.Count > 0 && VisualControls.Count > 1, true);

            MoveSelectedControlsToBottomCommand = new RelayCommand(() => MoveSelectedControls(ZIndexFunctions.MoveAllSelectedToBottom),
                () => SelectedVisualControls.Count > 0 && VisualControls.Count > 1, true);

            // Up is disabled when the topmost control (the last index) is selected, and Down is
            // disabled when the bottom control (index 0) is selected, since those cannot move
            // further.
            MoveSelectedControlsUpCommand = new RelayCommand(() => MoveSelectedControls(ZIndexFunctions.MoveAllSelectedUp),
                () => SelectedVisualControls.Count > 0 && VisualControls.Count > 1 && !SelectedVisualControls.Contains(VisualControls[VisualControls.Count - 1]), true);

            MoveSelectedControlsDownCommand = new RelayCommand(() => MoveSelectedControls(ZIndexFunctions.MoveAllSelectedDown),
                () => SelectedVisualControls.Count > 0 && VisualControls.Count > 1 && !SelectedVisualControls.Contains(VisualControls[0]), true);

            MultiSelectResizeCommand = new RelayCommand<CanvasItemsResizeArguments>(ResizeSelectedControls);
            ControlsManipulationCompletedCommand = new RelayCommand(UpdateModelsForSelectedControls);

            // Theme, undo and redo arrive as messenger messages; undo and redo are broadcast, so
            // each screen checks the id itself.
            MessengerInstance.Register<GlobalStyleChanged>(this, UpdateScreenTheme);
            MessengerInstance.Register<ScreenUndoCommandMessage>(this, CheckUndoMessage);
            MessengerInstance.Register<ScreenRedoCommandMessage>(this, CheckRedoMessage);
        }

        private void OnModelControlsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Unit lets the local handlers be used as switch arms; Move, Replace and other actions
            // change nothing here except the z-order below.
            _ = e.Action switch
            {
                NotifyCollectionChangedAction.Add => Add(),
                NotifyCollectionChangedAction.Remove => Remove(),
                NotifyCollectionChangedAction.Reset => Reset(),
                _ => Unit.Instance
            };

            // Positions may have shifted on any action, so every control's ZIndex is set again to
            // its index.
            UpdateControlsZIndex();

            Unit Add()
            {
                // The history command is pushed before the view models change, so undo can remove
                // these exact models from the model.
                var newControls = e.NewItems.OfType<VisualControlModel>().ToArray();
                var command = new ControlsAddedHistoryCommand(newControls, _model);
                PushHistoryCommand(command);
                SelectedVisualControls.Clear();

                var controlsToAdd = newControls.Select(ViewModelFactory.CreateViewModel)
                    .ToList();

                // Each new view model is inserted at its model's index, in ascending index order,
                // so earlier inserts do not shift later ones; for example, new models at indices 1
                // and 3 go in at 1 first, then at 3.
                controlsToAdd.Select(vm => (vm, _model.ControlElements.ToList().IndexOf(vm.Model)))
                    .OrderBy(p => p.Item2)
                    .ForEach(p => VisualControls.Insert(p.Item2, p.Item1));

                // Newly added controls become the selection, so a single pasted or dropped control
                // shows up in the property grid at once.
                SelectedVisualControls.AddRange(controlsToAdd);

                return Unit.Instance;
            }

            Unit Remove()
            {
                var modelsToRemove = e.OldItems.OfType<VisualControlModel>().ToArray();
                // View models are matched to removed models by Id, and each match is cleaned up
                // before it leaves the list.
                var removedControls = VisualControls.Where(vm => modelsToRemove.Any(m => m.Id == vm.Model.Id)).ToArray();
                removedControls.ForEach(vm => vm.Cleanup());
                // Each removed model is paired with its index in VisualControls so that undo can
                // put it back at the same position.
                var command = new ControlsRemovedHistoryCommand(removedControls
                    .Select(vm => new ControlToIndex(vm.Model, VisualControls.IndexOf(vm))), _model);

                PushHistoryCommand(command);
                // The selection is trimmed before the list, so no selected entry refers to a
                // control that has left VisualControls.
                SelectedVisualControls.RemoveRange(removedControls);
                VisualControls.RemoveRange(removedControls);

                return Unit.Instance;
            }

            Unit Reset()
            {
                // A reset that leaves elements in the model is treated as a reorder; a reset that
                // empties the model is treated as removing everything.
                return _model.ControlElements.Any() ? ResetModelAndVMToEmptyCollections() : ClearAllControls();
            }

            Unit ClearAllControls()
            {
                // Records every control with its current index so that undo can restore the whole
                // screen.
                var allControls = VisualControls
                    .Select(vm => new ControlToIndex(vm.Model, VisualControls.IndexOf(vm))).ToArray();

                var command = new ControlsRemovedHistoryCommand(allControls, _model);
                PushHistoryCommand(command);
                SelectedVisualControls.Clear();
                VisualControls.Clear();

                return Unit.Instance;
            }

            Unit ResetModelAndVMToEmptyCollections()
            {
                var allModels = _model.ControlElements.Cast<VisualControlModel>().ToArray();
                var allViewModels =
                    VisualControls.Select(vm => vm.Model).ToArray();
                // The history command gets the model's new order and the previous order taken from
                // the view models, so it can switch between them.
                var command = new ControlsMovedHistoryCommand(allModels, allViewModels, _model);
                PushHistoryCommand(command);
                // The selection is saved as model Ids, because all view models are rebuilt below
                // and the old instances will be gone.
                var currentSelection = _selectedVisualControls.Select(c => c.Model.Id).ToArray();

                var newVisualControls = allModels.Select(ViewModelFactory.CreateViewModel).ToArray();
                VisualControls.Clear();
                VisualControls.AddRange(newVisualControls);

                SelectedVisualControls.Clear();
                // Reselects the new view models whose models carry a saved Id.
                var newSelection = VisualControls.Where(vm => currentSelection.Any(c => c == vm.Model.Id));
                SelectedVisualControls.AddRange(newSelection, NotifyCollectionChangedAction.Add, -1/*no notification*/);

                return Unit.Instance;
            }
        }

        public RelayCommand<DragEventArgs> DragEnterCommand { get; }

        public RelayCommand<DragEventArgs> DragDropCommand { get; }
        
        public RelayCommand<DragEventArgs> DragMoveCommand { get; }

        public ICommand DragLeaveCommand { get; }

        public ICommand DeleteCommand { get; }

        public ICommand CopyCommand { get; }

        public ICommand PasteCommand { get; }

        public ICommand SelectAllCommand { get; }
        
        public ICommand ControlsAlignLeftCommand { get; }
        public ICommand ControlsAlignMiddleCommand { get; }
        public ICommand ControlsAlignRightCommand { get; }
        public ICommand ControlsAlignTopCommand { get; }
        public ICommand ControlsAlignCenterCommand { get; }
        public ICommand ControlsAlignBottomCommand { get; }

        public ICommand MoveSelectedControlsToTopCommand { get; }
        public ICommand MoveSelectedControlsToBottomCommand { get; }
        public ICommand MoveSelectedControlsUpCommand { get; }
        public ICommand MoveSelectedControlsDownCommand { get; }

        public RelayCommand<SelectedControlsDragArguments> SelectedControlsDraggedCommand { get; }

        public RelayCommand<CanvasItemsResizeArguments> MultiSelectResizeCommand { get; }

        public ICommand ControlsManipulationCompletedCommand { get; }
        
        public IDropTarget DragDropHandler { get; }

        /// <summary>
        /// A new view is created on each access and bound to this instance.
        /// </summary>
        public override ContentControl View => new VisualEditorView()
        {
            DataContext = this
        };

        public float Width => _model.Width;

        public float Height => _model.Height;

        /// <summary>
        /// Read from the current theme; UpdateScreenTheme raises a change for all properties so the
        /// binding picks up a new theme.
        /// </summary>
        public Color Background => CurrentStyle.ScreenBackgroundColor;

        public ObservableRangeCollection<VisualControlViewModel> VisualControls { get; }

        public ObservableRangeCollection<VisualControlViewModel> OutlineControls { get; }

        public ObservableRangeCollection<VisualControlViewModel> SelectedVisualControls
        {
            get => _selectedVisualControls;
            set
            {
                _selectedVisualControls = value;
                RaisePropertyChanged(nameof(SelectedVisualControls));
            }
        }

        public ObservableCollection<DeviceButtonsViewModel> DeviceButtons { get; }

        /// <summary>
        /// True only for a selection of two or more controls; used as the enable condition for
        /// alignment.
        /// </summary>
        private bool IsMultySelect() => SelectedVisualControls.Count > 1;

        public DeviceButtonsViewModel SelectedDeviceButton
        {
            get => _selectedDeviceButton;
            set
            {
                if (_selectedDeviceButton == value)
                    return;
                
                // The visual selection is cleared first, because its handler clears the property
                // grid when the selection is not exactly one control; the button is then shown in
                // the grid after that.
                if (value != null)
                {
                    SelectedVisualControls.Clear();
                    SetModelSelectedElement(value.DeviceButton);
                }
                _selectedDeviceButton = value;
                RaisePropertyChanged(nameof(SelectedDeviceButton));
            }
        }

        /// <summary>
        /// Both properties look up the theme manager from the IoC container on every access, so
        /// setting CurrentStyle changes the shared current theme.
        /// </summary>
        public IEnumerable<ITheme> Styles => SimpleIoc.Default.GetInstance<IThemeManager>().AvailableStyles;
        public ITheme CurrentStyle
        {
            get => SimpleIoc.Default.GetInstance<IThemeManager>().CurrentTheme;
            set => SimpleIoc.Default.GetInstance<IThemeManager>().CurrentTheme = value;
        }

        public Rect SelectionDimension
        {
            get => _selectionDimension;
            set
            {
                if (_selectionDimension == value)
                    return;
                
                _selectionDimension = value;
                RaisePropertyChanged(nameof(SelectionDimension));
            }
        }
        /// <summary>
        /// Replaces the property-grid view model for the given control, disposing the previous one;
        /// the fourth argument is false only for device buttons.
        /// </summary>
        private void SetModelSelectedElement(IControl control)
        {
            // Captures only this, so delegates made on different calls compare equal and the
            // unsubscribe below removes the earlier one.
            void OnSelectedItemPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (SelectedVisualControls.Any())
                    SelectionDimension = SelectedVisualControls.GetDimensions();
            }

            if (_selectedItem != null)
            {
                _selectedItem.PropertyChanged -= OnSelectedItemPropertyChanged;
                _selectedItem.Dispose();
            }

            // Gets the history manager so that property edits made in the grid become undoable
            // steps.
            _selectedItem = ProperyGridViewModelFactory.CreateViewModel(control, _host, _screenHistoryManager, !(control is DeviceButtonModel));
            _selectedItem.PropertyChanged += OnSelectedItemPropertyChanged;
            _host.ElementSelected(_selectedItem.Id, _selectedItem.Title, _selectedItem, _model.Id);
        }

        private void ClearSelectedItem()
        {
            _selectedItem?.Dispose();
            // Tells the host nothing is selected, passing an empty Guid, an empty title and a
            // fresh object.
            _host.ElementSelected(Guid.Empty, string.Empty, new object(), _model.Id);
        }
        private void UpdateControlsZIndex()
        {
            // Index 0 is the bottom layer and the last index is the top layer.
            for (int i = 0; i < VisualControls.Count; i++)
            {
                VisualControls[i].ZIndex = i;
            }
        }
        /// <summary>
        /// Any change in the selection deselects the device button; only a single selection is
        /// flagged IsSelected and shown in the property grid.
        /// </summary>
        private void OnSelectedVisualControlsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SelectedDeviceButton = null;
            if (SelectedVisualControls.Count == 1)
            {
                SelectedVisualControls[0].IsSelected = true;
                SetModelSelectedElement(SelectedVisualControls[0].Model);
            }
            else
            {
                // With zero or several controls selected, every IsSelected flag is reset and the
                // grid is cleared.
                VisualControls.ForEach(c => c.IsSelected = false);
                ClearSelectedItem();
            }
        }

        private void OnDeviceButtonAddHelpLabel(object sender, HelpLabelRequestEventArgs e)
        {
            // Adding through the model makes the label go through the Add handler, which records
            // history and selects it.
            var diagSevHelpLabel = _model.CreateDeviceButtonHelpLabel(e.Text, e.ButtonTitle);
            _model.AddControl(diagSevHelpLabel);
        }
        private void DeleteControls()
        {
            // Only the model is told; the Remove handler updates the view models and records the
            // undo step.
            _model.DeleteControls(SelectedVisualControls.Select(vm => vm.Model));
            SelectedVisualControls.Clear();
        }

        private void CopyControls()
        {
            if (SelectedVisualControls.Any())
            {
                _pasteSequentialOperationsWithoutCopying = 0;
                // The selected models are serialized as a single string and stored under the
                // custom format.
                var jsonString = _serializer.Serialize((IEnumerable<ControlModel>)SelectedVisualControls.Select(vm => vm.Model));
                Clipboard.SetData(ControlsClipboardCopyFormat, jsonString);
            }
        }

        /// <summary>
        /// Each pasted control is shifted by 5 times the paste count and capped at the right and
        /// bottom edges; for example, on a screen 800 wide, X = 100 and width 50 on the third paste
        /// gives min(100 + 15, 750) = 115.
        /// </summary>
        private void PasteControls()
        {
            ++_pasteSequentialOperationsWithoutCopying;
            var serializedData = (string)Clipboard.GetData(ControlsClipboardCopyFormat);
            // Deserialization creates new model objects, so the copied originals stay unchanged.
            var controlsToPQaste = _serializer.DeserializeControls(serializedData).Cast<VisualControlModel>().ToList();
            controlsToPQaste.ForEach(c =>
            {
                //seqentual x and y + 5*_pasteSequentialOperationsWithoutCopying (with out modulo for big boundaries)
                c.CoordinateX = Math.Min(c.CoordinateX + 5 * _pasteSequentialOperationsWithoutCopying, Width - c.Width);
                c.CoordinateY = Math.Min(c.CoordinateY + 5 * _pasteSequentialOperationsWithoutCopying, Height - c.Height); 
            });

            // The Add handler then records history and selects the pasted controls.
            _model.AddControls(controlsToPQaste);
        }

        private void SelectAllControls()
        {
            SelectedVisualControls.Clear();
            // Every control is added as one range into the cleared selection.
            SelectedVisualControls.AddRange(VisualControls, NotifyCollectionChangedAction.Add, -1/*mo notification*/);
        }
        
        private void SelectedControlsDragged(SelectedControlsDragArguments arg)
        {
              DragControls(SelectedVisualControls, arg.MoveDelta, arg.CurrentMousePosition, arg.MousePositionToTopLeftDelta);
        }

        /// <summary>
        /// Moves the dragged group so its top-left follows the mouse plus the stored offset,
        /// clamped to the screen, or snaps it to an anchor from the other controls; each control
        /// keeps its offset from the group's left and top edges.
        /// </summary>
        internal void DragControls(IEnumerable<VisualControlViewModel> draggedControls, Point moveDelta, Point currentMousePosition, Point mousePositionToTopLeftDelta)
        {
            Rect draggedDimension = draggedControls.GetDimensions();
            var otherDimensions = VisualControls.Except(draggedControls)
                .Select(c => c.Dimension);

            // Uses only the first anchor. Left and Top line up the group's edge with the anchor,
            // Right and Bottom line up the far edge by subtracting the group size, Center and
            // Middle subtract half the size, and the control's offset inside the group is added
            // back.
            double ToAnchorCoordinate(Rect draggedDimension, IEnumerable<Anchor> anchors, Rect controlDimension)
            {
                var anchor = anchors.First();

                return anchor.AnchorLocation switch
                {
                    Sides.Left => anchor.Dimension.X - (draggedDimension.X - controlDimension.X),
                    Sides.Right => anchor.Dimension.X - draggedDimension.Width - (draggedDimension.X - controlDimension.X),
                    Sides.Top => anchor.Dimension.Y - (draggedDimension.Y - controlDimension.Y),
                    Sides.Bottom => anchor.Dimension.Y - draggedDimension.Height - (draggedDimension.Y - controlDimension.Y),
                    Sides.Center => anchor.Dimension.X - draggedDimension.Width / 2 - (draggedDimension.X - controlDimension.X),
                    Sides.Middle => anchor.Dimension.Y - draggedDimension.Height / 2 - (draggedDimension.Y - controlDimension.Y),
                    _ => throw new NotSupportedException(anchor.AnchorLocation.ToString())
                };
            }
            // Anchors are chosen from the controls that are not being dragged, per axis, against
            // the group's current bounds.
            var xAnchors = AnchorSelector.SelectXAxisAnchors(otherDimensions, draggedDimension);
            var yAnchors = AnchorSelector.SelectYAxisAnchors(otherDimensions, draggedDimension);

            var allAnchors = xAnchors.Concat(yAnchors);

            DragAnchors.Clear();
            DragAnchors.AddRange(allAnchors);

            // Where the group's top-left would be if it followed the mouse, with the group's size
            // unchanged.
            var movedDimension = new Rect(currentMousePosition.X + mousePositionToTopLeftDelta.X,
                currentMousePosition.Y + mousePositionToTopLeftDelta.Y, draggedDimension.Width, draggedDimension.Height);
            
            double XMovedDimensionOnEdge()
            {
                if (movedDimension.X < 0)//cross left edge
                    return 0;
                // Reaching or passing the right edge pins the group's right side to Width.
                if (movedDimension.Right >= Width)
                    return Width - movedDimension.Width;
                return movedDimension.X;
            }

            double YMovedDimensionOnEdge()
            {
                if (movedDimension.Y < 0)//cross top edge
                    return 0;
                if (movedDimension.Bottom >= Height)//cross bottom edge
                    return Height - movedDimension.Height;
                return movedDimension.Y;
            }

            //force move when move delta is small
            bool forceMoveX = !xAnchors.Any() || !(Math.Abs(moveDelta.X) * Scale < 0.85);
            // Each axis follows the mouse when it has no anchors or when the scaled move is at
            // least 0.85; only a small move near an anchor snaps, so a faster drag pulls away from
            // it.
            bool forceMoveY = !yAnchors.Any() || !(Math.Abs(moveDelta.Y) * Scale < 0.85);

            foreach (var draggedControl in draggedControls)
            {
                // Example: group X = 100, control X = 120 and clamped group X = 200 give 200 -
                // (100 - 120) = 220.
                draggedControl.CoordinateX = forceMoveX
                    ? XMovedDimensionOnEdge() - (draggedDimension.X - draggedControl.CoordinateX)
                    : ToAnchorCoordinate(draggedDimension, xAnchors, draggedControl.Dimension);

                draggedControl.CoordinateY = forceMoveY
                    ? YMovedDimensionOnEdge() - (draggedDimension.Y - draggedControl.CoordinateY)
                    : ToAnchorCoordinate(draggedDimension, yAnchors, draggedControl.Dimension);
            }
        }

        private void AlignControls(Func<IEnumerable<VisualControlViewModel>, Rect> alignmentFunction)
        {
            // The alignment function moves the selected view models and returns their new bounds;
            // writing to the model then records one undo step.
            SelectionDimension = alignmentFunction(SelectedVisualControls);
            UpdateModelsForSelectedControls();
        }

        private void MoveSelectedControls(Action<VisualEditorModel, IEnumerable<VisualControlModel>> moveFromIndexToIndexFunc)
        {
            // The models are captured first, because the selection is cleared before the reorder
            // and is rebuilt from them afterwards.
            var selected = SelectedVisualControls.Select(vm => vm.Model).ToList();
            SelectedVisualControls.Clear();
            moveFromIndexToIndexFunc(_model, selected);
            // Reselects by looking up the view models in VisualControls that now wrap the same
            // model objects.
            SelectedVisualControls.AddRange(VisualControls.Where(vm => selected.Any(s => s == vm.Model)), NotifyCollectionChangedAction.Add, -1/*no notification*/);
        }

        private void ResizeSelectedControls(CanvasItemsResizeArguments args)
        {
            var (draggedSize, mousePosition) = args;
            var groupDimension = SelectedVisualControls.GetDimensions();

            // Scale is the new size over the group size; for example, a group 200 wide dragged to
            // 300 gives 1.5. A group with zero width or height gives an infinite or NaN factor
            // under double division.
            var scaleX = draggedSize.Width / groupDimension.Width;
            var scaleY = draggedSize.Height / groupDimension.Height;
            
            var resizedRects = SelectedVisualControls.Select(c => c.Dimension).ResizeRects(new Size(scaleX, scaleY), mousePosition, draggedSize).ToArray();
            // The resized rectangles are matched to the selected controls by position.
            for (int i = 0; i < SelectedVisualControls.Count; i++)
            {
                SelectedVisualControls[i]
                    .Resize(resizedRects[i]);
            }
        }

        private void UpdateScreenTheme(GlobalStyleChanged a)
        {
            // An empty property name signals that all properties changed, so theme-based bindings
            // such as Background refresh.
            RaisePropertyChanged(string.Empty);
            VisualControls.ForEach(c => c.RaisePropertyChanged(string.Empty));
        }

        private void CheckRedoMessage(ScreenRedoCommandMessage m)
        {
            // Skipped only when the message names another screen and this history still can redo;
            // otherwise Redo runs here.
            if (m.Id != _model.Id && _screenHistoryManager.CanRedo)//means other view model will handle it
                return;

            _screenHistoryManager.Redo();
            if (SelectedVisualControls.Any())
            {
                // The selection bounds are refreshed because undoing or redoing may have moved
                // selected controls.
                SelectionDimension = SelectedVisualControls.GetDimensions();
            }
        }

        private void CheckUndoMessage(ScreenUndoCommandMessage m)
        {
            // Same filter as redo: a message for another screen is ignored only while this history
            // can undo.
            if (m.Id != _model.Id && _screenHistoryManager.CanUndo)//means other view model will handle it
                return;
            
            _screenHistoryManager.Undo();

            if (SelectedVisualControls.Any())
                SelectionDimension = SelectedVisualControls.GetDimensions();

        }

        private void OnScreenHistoryManagerStateChanged(object sender, EventArgs e)
        {
            // Keeps the host's undo/redo state for this screen in line with the history.
            _host.UpdateUndoRedoState(_model.Id, _screenHistoryManager.CanUndo, _screenHistoryManager.CanRedo);
        }

        private void PushHistoryCommand(IHistoryCommand command)
        {
            _screenHistoryManager.PushNewCommand(command);
        }

        private void UpdateModelsForSelectedControls()
        {

            // Collects (property, old value, new value) triples from all selected controls into a
            // single history step.
            var backup = new List<(BasePropertyElement property, object oldValue, object newValue)>();
            foreach (var selection in SelectedVisualControls)
            {
                var properties = selection.Model.Properties.Cast<BasePropertyElement>().ToArray();
                // Values are snapshotted before UpdateModelSizes writes the view model geometry
                // into the model.
                var oldValues = properties.Select(p => p.Value).ToArray();
                try
                {
                    // A ValueConvertingException for this control adds none of its triples,
                    // leaving that control out of the undo step.
                    selection.UpdateModelSizes();

                    var newValues = properties.Select(p => p.Value).ToArray();

                    for (int i = 0; i < properties.Length; i++)
                    {
                        backup.Add((properties[i], oldValues[i], newValues[i]));
                    }
                }
                catch (ValueConvertingException)
                {
                }
            }

            ((IHostProject)_host).NotifyOnVisualizationChanges(true);
            // One command is pushed even when no triples were collected.
            PushHistoryCommand(new PropertiesChangedHistoryCommand(backup));
            // For a single selection the grid is rebuilt so it shows the values just written.
            if (SelectedVisualControls.Count == 1)
            {
                ClearSelectedItem();
                SetModelSelectedElement(SelectedVisualControls[0].Model);
            }
        }
    }
}
