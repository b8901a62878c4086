/*
 * Builds and maintains the tree of view models behind the screens manager: a root node holds
 * groups (loops), and each group holds screen nodes, with commands to add, edit, remove, copy and
 * paste them. The constructor wraps each private handler in a tree command and builds one command
 * description per command; these descriptions go into toolbar and context menus, and their enabled
 * checks read the shared current selection. Editing a node either activates an editor already open
 * in the host, found by the drawing document's unique id, or builds and adds a new editor
 * container. Most changes end by marking the host project modified. Nested serialization services
 * rebuild the tree from a stream, either from one legacy diagram document or from a
 * formatter-serialized list of sections.
 */
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Helper;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Properties;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;
using Nevron.Serialization;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Resources = ElreVio.Visualization.Properties.Resources;

namespace ElreVio.Visualization.Entities
{
    /// <summary>
    /// One instance owns the node list bound to the tree view and the selection that the view
    /// writes back through SelectedNodeDescriptions.
    /// </summary>
    internal sealed class VisualizationTree : IVisualizationTree
    {
        private readonly IVisualizationFacade _visualizationFacade;
        private readonly IScreenCopyPasteService _screenCopyPasteService;
        private readonly IHostContract _host;
        /// <summary>
        /// Root nodes of the tree. LoadDefaultTree replaces its contents, while both deserializers
        /// append a new root to whatever is already there.
        /// </summary>
        private readonly BindingList<ITreeNodeDescription> _treeNodeDescriptions;
        /// <summary>
        /// Each command wraps one private handler and is also the key for its entry in
        /// _commandDescriptions, so lookups must use these same instances.
        /// </summary>
        private readonly ITreeNodeCommand
            _addLoopCommand, _removeCommand, _editLoopCommand,
            _addScreenCommand, _editScreenCommand, 
            _copyCommand, _copyScreensFromGroupCommand, _pasteCommand, _pasteCommandScreen;
        /// <summary>
        /// Replaced as a whole by the setter; the enabled checks built in CreateCommandDescriptions
        /// capture the field, so they always read the collection current at evaluation time.
        /// </summary>
        private ICollection<ITreeNodeDescription> _selectedTreeNodes;
        /// <summary>
        /// Maps each command to the description shown in menus; filled once in the constructor and
        /// only read afterwards.
        /// </summary>
        private readonly Dictionary<ITreeNodeCommand, ICommandDescription> _commandDescriptions;
        private readonly ScreenShapeBaseFactory _screenShapeFactory;
        private readonly ScreenDeviceFactory _screenDeviceFactory;
        /// <summary>
        /// Supplies the number appended to default group and screen names, computed from the
        /// sibling nodes passed to FindByPattern.
        /// </summary>
        private readonly FindFreeNumberService _findFreeScreenNumberService;
        public BindingList<ITreeNodeDescription> TreeNodeDescriptions => _treeNodeDescriptions;
        public ICollection<ITreeNodeDescription> SelectedNodeDescriptions
        {
            get { return _selectedTreeNodes; }
            set { _selectedTreeNodes = value; }
        }

        /// <summary>
        /// Filled once in the constructor with the add-group and add-screen descriptions.
        /// </summary>
        public List<ICommandDescription> ToolbarCommands { get; } = new List<ICommandDescription>();
        /// <summary>
        /// Order matters here: the command fields must be set before CreateCommandDescriptions
        /// runs, because they become the dictionary keys.
        /// </summary>
        public VisualizationTree(
            IVisualizationFacade visualizationFacade,
            IScreenCopyPasteService screenCopyPasteService)
        {
            _selectedTreeNodes = new List<ITreeNodeDescription>();

            _visualizationFacade = visualizationFacade;
            _screenCopyPasteService = screenCopyPasteService;
            _host = visualizationFacade.Host;
            _addLoopCommand = new TreeNodeCommand(OnAddNewLoop);
            _editLoopCommand = new TreeNodeCommand(OnEditLoop);
            _removeCommand = new TreeNodeCommand(OnRemoveVisualizationItem);
            _addScreenCommand = new TreeNodeCommand(OnAddScreen);
            _editScreenCommand = new TreeNodeCommand(OnEditScreen);
            _copyCommand = new TreeNodeCommand(CopySelectedScreens);
            _copyScreensFromGroupCommand = new TreeNodeCommand(CopyScreensFromGroup);
            _pasteCommand = new TreeNodeCommand(PasteScreensToGroup);
            _pasteCommandScreen = new TreeNodeCommand(PasteScreensToGroupWithScreenSource);

            // If this ran before the commands were created, the keys would be null and the
            // dictionary initializer would throw ArgumentNullException.
            _commandDescriptions = CreateCommandDescriptions();
            // The screens manager's toolbar: a group is added to the root selected, a screen to a group.
            ToolbarCommands.AddRange(new[] { _commandDescriptions[_addLoopCommand], _commandDescriptions[_addScreenCommand] });
            _treeNodeDescriptions = new BindingList<ITreeNodeDescription>();
            // Shapes for new screens come from this factory, which receives the facade; the device
            // factory receives only the host.
            _screenShapeFactory = new ScreenshotShapeFactory(_visualizationFacade);
            _screenDeviceFactory = new ScreenDeviceFactory(_host);
            _findFreeScreenNumberService = new FindFreeNumberService();
        }

        /// <summary>
        /// Builds a fresh root holding one group named from Resources.Loop plus " 1" and one screen
        /// inside it, then makes that root the only node. The root gets no menu commands and an
        /// empty default command. The project is not marked modified here.
        /// </summary>
        public void LoadDefaultTree()
        {
            LoopsViewModel loopsViewModel = new LoopsViewModel(Enumerable.Empty<ICommandDescription>(), EmptyTreeNodeCommand.Instance);
            LoopViewModel loopViewModel = CreateLoopViewModel(
                Loop.WithDocumentAsDefault(Resources.Loop + " 1", null), 
                loopsViewModel);

            // The device name is numbered from loopViewModel.Children, which is still empty at
            // this point.
            ScreenDevice screenDevice = CreateScreenDevice(loopViewModel);
            
            loopViewModel.Children.Add(
                CreateScreenViewModel(
                    screenDevice, 
                    _screenShapeFactory.Create(screenDevice), 
                    loopViewModel));

            loopsViewModel.Children.Add(loopViewModel);
            
            // Clearing first leaves exactly one root in the bound list after loading.
            _treeNodeDescriptions.Clear();
            _treeNodeDescriptions.Add(loopsViewModel);
        }

        /// <summary>
        /// Opens the editor for a screen, or brings it forward if a tab for the screen's document
        /// is already open. A new editor needs the host to also be an ILibraryController, since the
        /// library browser feeds the component tab service; otherwise InvalidOperationException is
        /// thrown.
        /// </summary>
        internal void EditScreen(ScreenViewModel screenViewModel)
        {
            if (screenViewModel == null)
            {
                throw new ArgumentNullException(nameof(screenViewModel));
            }

            // FindAmongOpenedDocuments throws ArgumentNullException if the screen has no document.
            NUIDocument document = FindAmongOpenedDocuments(screenViewModel.GetDocument());

            if (document == null)
            {
                ILibraryController libraryController = _host as ILibraryController;

                if (libraryController == null)
                {
                    throw new InvalidOperationException();
                }

                ScreenEditorPresenter screenEditor = new ScreenEditorPresenter(
                    screenViewModel,
                    new LibraryVisualFactory(_host, _visualizationFacade.VisualData,
                        new AddLibraryComponentTabService(libraryController.LibraryBrowser)),
                    _visualizationFacade);

                SimpleEditorScreenView screenView = new SimpleEditorScreenView(
                    screenEditor)
                { Dock = DockStyle.Fill };

                // The view is initialized before it is handed to the host as a container, titled
                // with the screen name through Resources.String83.
                screenView.Initialize();

                _host.AddContainer(screenView, string.Format(Resources.String83, screenViewModel.Name));
                return;
            }

            _host.ActivateContainer(document);
        }

        /// <summary>
        /// Adds one new screen, with a numbered default name and a shape from the screenshot
        /// factory, to the end of the group and marks the project modified.
        /// </summary>
        internal void AddNewScreen(LoopViewModel loopViewModel)
        {
            if (loopViewModel == null)
            {
                throw new ArgumentNullException(nameof(loopViewModel));
            }

            ScreenDevice screenDevice = CreateScreenDevice(loopViewModel);
            loopViewModel.Children.Add(
                CreateScreenViewModel(
                    screenDevice,
                    _screenShapeFactory.Create(screenDevice),
                    loopViewModel));

            _host.SetModifiedProject();
        }

        /// <summary>
        /// Adds already-built screen shapes to a group and then restores their transitions. The
        /// list is materialized once so the caller's sequence is enumerated a single time. All
        /// screens are added in a first pass and transitions attached in a second, so every
        /// incoming screen is already in the group before any transition is attached. Example:
        /// pasting screens A and B where A has one transition adds A and B first, then adds that
        /// one transition to A's property.
        /// </summary>
        internal void AddScreens(LoopViewModel group, IEnumerable<(ScreenBaseShape screen, IEnumerable<TransitionToScreen> transitionsToScreens)> screensWithTransitions)
        {
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            if (screensWithTransitions == null)
            {
                throw new ArgumentNullException(nameof(screensWithTransitions));
            }

            List<(ScreenBaseShape screen, IEnumerable<TransitionToScreen> transitionsToScreens)> items = screensWithTransitions.ToList();
            List<(ScreenBaseShape screen, IEnumerable<TransitionToScreen> transitionsToScreens)> transitionScreens = new List<(ScreenBaseShape screen, IEnumerable<TransitionToScreen> transitionsToScreens)>();

            foreach ((ScreenBaseShape screen, IEnumerable<TransitionToScreen> transitions) item in items)
            {
                // The device comes from the shape's own screen property, so the node and the shape
                // share one screen device.
                ITreeNodeDescription screenViewModel = CreateScreenViewModel(item.screen.ScreenProperty.Screen, item.screen, group);
                group.Children.Add(screenViewModel);
                transitionScreens.Add((item.screen, item.transitions));
            }

            foreach ((ScreenBaseShape screen, IEnumerable<TransitionToScreen> transitionsToScreens) tuple in transitionScreens)
            {
                foreach (TransitionToScreen screen in tuple.transitionsToScreens)
                {
                    ((ScreenShapeProperty)tuple.screen.ScreenProperty).Transitions.AddTransition(screen);
                }
            }
            // Marked modified once after the whole batch, not once per screen.
            _host.SetModifiedProject();
        }
        
        /// <summary>
        /// Evaluated lazily: each enumeration walks the nodes from GetAllTreeNodeDescriptions again
        /// and yields the device of every screen node found.
        /// </summary>
        internal IEnumerable<ScreenDevice> ScreenDevices => _treeNodeDescriptions
            .GetAllTreeNodeDescriptions()
            .OfType<ScreenViewModel>()
            .Select(s => s.ScreenDevice);

        internal ScreenDeviceFactory ScreenDeviceFactory => _screenDeviceFactory;

        /// <summary>
        /// Yields only the add-screen description, unlike ToolbarCommands, which also holds
        /// add-group.
        /// </summary>
        public IEnumerable<ICommandDescription> GetToolbarCommands()
        {
            yield return _commandDescriptions[_addScreenCommand];
        }

        /// <summary>
        /// Posting defers the edit until the current synchronization context runs the callback, so
        /// it happens after the caller returns. The edit command receives every screen view model
        /// in the tree as one sequence.
        /// </summary>
        public void ShowDefaultPage()
        {
            SynchronizationContext.Current.Post(
                obj =>
                {
                    _editScreenCommand.Execute(_treeNodeDescriptions
                        .GetAllTreeNodeDescriptions()
                        .OfType<ScreenViewModel>());
                },
                null);
        }
        /// <summary>
        /// Lookup by unique id is not supported by this tree; every call throws.
        /// </summary>
        public ITreeNodeDescription FindByUniqueId(Guid uniqueId) => 
            throw new NotSupportedException();

        /// <summary>
        /// The new group is named from Resources.Loop, a space and the number FindByPattern finds
        /// among the parent's existing children, and it is appended to that parent.
        /// </summary>
        private void OnAddNewLoop(BaseVisualizationItemViewModel parent)
        {
            parent.Children.Add(
                CreateLoopViewModel(
                    Loop.WithDocumentAsDefault(
                        $"{Resources.Loop} {_findFreeScreenNumberService.FindByPattern(Resources.Loop, parent.Children)}", null),
                        parent));
            _host.SetModifiedProject();
        }

        /// <summary>
        /// An async void handler cannot return its exception to a caller, so every failure,
        /// including one from the paste service, is caught here and shown through the host.
        /// </summary>
        private async void PasteScreensToGroup(BaseVisualizationItemViewModel group)
        {
            try
            {
                await _screenCopyPasteService.PasteTo(group, this);
            }
            catch (Exception error)
            {
                _host.ShowErrorMessageWithDetails(error);
            }
        }
        /// <summary>
        /// Pastes into the group that holds the selected screen. A node that is not a screen, or a
        /// parent that is not a group, fails the cast, and that error is shown through the host
        /// like any paste error.
        /// </summary>
        private async void PasteScreensToGroupWithScreenSource(BaseVisualizationItemViewModel screen)
        {
            try
            {
                ScreenViewModel screenViewModel = (ScreenViewModel)screen;
                LoopViewModel groupViewModel = (LoopViewModel)screenViewModel.Parent;
                await _screenCopyPasteService.PasteTo(groupViewModel, this);
            }
            catch (Exception error)
            {
                _host.ShowErrorMessageWithDetails(error);
            }
        }

        /// <summary>
        /// Cast throws InvalidCastException if any node is not a screen; the copy command's enabled
        /// check allows only screens to be selected.
        /// </summary>
        private void CopySelectedScreens(IEnumerable<BaseVisualizationItemViewModel> nodes)
        {
            _screenCopyPasteService.Copy(nodes.Cast<ScreenViewModel>());
        }
        /// <summary>
        /// Copies every child of the group; a child that is not a screen makes the Cast throw when
        /// the sequence is enumerated.
        /// </summary>
        private void CopyScreensFromGroup(BaseVisualizationItemViewModel group)
        {
            _screenCopyPasteService.Copy(((LoopViewModel)group).Children.Cast<ScreenViewModel>());
        }

        /// <summary>
        /// The device name is Resources.String82, a space and the free number found among the
        /// parent's children.
        /// </summary>
        private ScreenDevice CreateScreenDevice(ITreeNodeDescription parent)
        {
            return _screenDeviceFactory.CreateNewDevice(
                $"{Resources.String82} {_findFreeScreenNumberService.FindByPattern(Resources.String82, parent.Children)}");
        }
        /// <summary>
        /// The as-cast yields null for any other node type, which EditScreen rejects with
        /// ArgumentNullException.
        /// </summary>
        private void OnEditScreen(BaseVisualizationItemViewModel screenViewModel)
        {
            EditScreen(screenViewModel as ScreenViewModel);
        }
        /// <summary>
        /// The as-cast yields null for a node that is not a group, which AddNewScreen rejects with
        /// ArgumentNullException.
        /// </summary>
        private void OnAddScreen(BaseVisualizationItemViewModel visualizationItemViewModel)
        {
            AddNewScreen(visualizationItemViewModel as LoopViewModel);
        }
        /// <summary>
        /// Builds a group node with its context menu and with edit-group as its default command.
        /// Deserializers build groups through this too, so every group, loaded or new, gets the
        /// same menu and the name-uniqueness check wired to NameChanging.
        /// </summary>
        internal LoopViewModel CreateLoopViewModel(Loop loop, ITreeNodeDescription parentNode)
        {
            LoopViewModel loopViewModel = new LoopViewModel(loop, parentNode)
            {
                ContextMenuCommands =
                {
                    _commandDescriptions[_addScreenCommand],
                    _commandDescriptions[_editLoopCommand],
                    _commandDescriptions[_copyScreensFromGroupCommand],
                    _commandDescriptions[_pasteCommand]
                },
                DefaultCommand = _editLoopCommand
            };
            loopViewModel.NameChanging += OnLoopNameChanging;
            return loopViewModel;
        }
        /// <summary>
        /// Builds a screen node whose context menu groups edit, copy/paste and remove with
        /// separators, and whose default command opens the screen editor. The PropertyChanged
        /// subscription is how renames and edits reach the host.
        /// </summary>
        internal ITreeNodeDescription CreateScreenViewModel(ScreenDevice screenDevice, ScreenBaseShape screenShape, ITreeNodeDescription parent)
        {
            ITreeNodeDescription screenViewModel = new ScreenViewModel.ScreenViewModelBuilder(screenDevice, screenShape, parent, _host)
                .SetDefaultCommand(_editScreenCommand)
                .AddContextMenuCommands(
                    _commandDescriptions[_editScreenCommand],
                    SeparatorCommandDescription.Instance,
                    _commandDescriptions[_copyCommand],
                    _commandDescriptions[_pasteCommandScreen],
                    SeparatorCommandDescription.Instance,
                    _commandDescriptions[_removeCommand])
                .Build();

            screenViewModel.PropertyChanged += OnScreenViewModelPropertyChanged;

            return screenViewModel;
        }
        /// <summary>
        /// Handles property changes of any screen node: a Text change renames the screen's open
        /// tab, if any. Whatever the property, the handler ends by marking the project modified.
        /// </summary>
        private void OnScreenViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ScreenViewModel viewModel = (ScreenViewModel)sender;
            switch (e.PropertyName)
            {
                case nameof(viewModel.Text):

                    // Throws ArgumentNullException if the screen has no document; a screen without
                    // an open tab is skipped.
                    NUIDocument document = FindAmongOpenedDocuments(viewModel.GetDocument());

                    if (document == null)
                    {
                        break;
                    }

                    _host.OnNameScreenChanged(viewModel.Text, document);
                    break;
                case nameof(viewModel.IsModified):
                    _host.SetModifiedProject();
                    break;
                case nameof(viewModel.Description):
                    break;
            }
            _host.SetModifiedProject();
        }
        /// <summary>
        /// Asks for confirmation with the node's text formatted into Resources.String35; any answer
        /// but Yes leaves the tree unchanged.
        /// </summary>
        private void OnRemoveVisualizationItem(ITreeNodeDescription treeNodeDescription)
        {
            if (_host.ShowMessage(string.Format(Resources.String35, treeNodeDescription.Text), MessageBoxButtons.YesNo, OwenSystemImages.Information) !=
                DialogResult.Yes)
            {
                return;
            }

            RemoveVisualizationItem(treeNodeDescription);
        }

        /// <summary>
        /// Detaches the node from its parent and then closes its editor tab if one is open. An
        /// OperationCanceledException from any of these steps is swallowed, which also skips
        /// marking the project modified. A null node still marks the project modified.
        /// </summary>
        private void RemoveVisualizationItem(ITreeNodeDescription treeNodeDescription)
        {
            try
            {
                if (treeNodeDescription != null)
                {
                    treeNodeDescription.Parent.Children.Remove(treeNodeDescription);
                    // The editor of what is removed closes with it.
                    if (treeNodeDescription is BaseVisualizationItemViewModel item)
                    {
                        NUIDocument document = FindAmongOpenedDocuments(item.GetDocument());

                        if (document != null)
                        {
                            _host.RemoveContainer(document);
                        }
                    }
                }

                _host.SetModifiedProject();
            }
            catch (OperationCanceledException)
            { }
        }
        /// <summary>
        /// Searches the host's document tabs by the drawing document's UniqueId; callers treat a
        /// null result as no open editor. A null document throws ArgumentNullException.
        /// </summary>
        private NUIDocument FindAmongOpenedDocuments(NDrawingDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            return _host.GetDocumentTabs().FindAmongOpenedDocuments(document.UniqueId);
        }

        /// <summary>
        /// Activates the group's editor if its document is already open; otherwise builds a drawing
        /// view and presenter, wraps them in a container titled through Resources.LoopEditor, and
        /// wires cleanup to the container's disposal.
        /// </summary>
        private void OnEditLoop(BaseVisualizationItemViewModel item)
        {
            if (!(item is LoopViewModel loopViewModel))
            {
                throw new ArgumentNullException(nameof(loopViewModel));
            }

            NDrawingDocument document = loopViewModel.GetDocument();

            NUIDocument foundDocument = FindAmongOpenedDocuments(document) ?? FindAmongOpenedDocuments(document);

            if (foundDocument != null)
            {
                _host.ActivateContainer(foundDocument);
                return;
            }

            NDrawingDocument drawingDocument = document;

            LoopDrawingView drawingView = CreateLoopEditorView(drawingDocument, loopViewModel);

            LoopEditorPresenter loopEditorPresenter = new LoopEditorPresenter(loopViewModel, drawingView, this, _host);
            SimpleEditorScreenView loopView = new SimpleEditorScreenView(loopEditorPresenter)
            {
                Dock = DockStyle.Fill
            };

            loopView.Initialize();

            _host.AddContainer(loopView, string.Format(Resources.LoopEditor, loopViewModel.Name));

            // Removing a screen shape in the group editor also closes that screen's own editor,
            // through OnLoopEditorPresenterScreenSchapeRemoved.
            loopEditorPresenter.ScreenSchapeRemoved += OnLoopEditorPresenterScreenSchapeRemoved;

            // When the container is disposed, the presenter is detached, the drawing view
            // disposed, and this tree's handler removed from the presenter's event.
            loopView.Disposed += (_, __) =>
            {
                loopEditorPresenter.DetachFromAllEvents();
                drawingView.Dispose();
                loopEditorPresenter.ScreenSchapeRemoved -= OnLoopEditorPresenterScreenSchapeRemoved;
            };
        }

        /// <summary>
        /// Closes the editor tab of a screen whose shape was removed from a group editor. A screen
        /// without a document has nothing to close and is ignored.
        /// </summary>
        private void OnLoopEditorPresenterScreenSchapeRemoved(object o, ScreenBaseShape shape)
        {
            ScreenDrawingDocument document = shape.ScreenProperty.Screen.ScreenDocument;

            if (document == null)
            {
                return;
            }

            NUIDocument openedDocument = FindAmongOpenedDocuments(document);

            if (openedDocument != null)
            {
                _host.RemoveContainer(openedDocument);
            }
        }

        /// <summary>
        /// Configures the group editor's drawing view: guidelines, ports, grid and both rulers
        /// hidden, window background taken from the primary color of the document's background
        /// fill, and selections drawn in blue with a 1.2 stroke.
        /// </summary>
        private LoopDrawingView CreateLoopEditorView(NDrawingDocument document, LoopViewModel loopViewModel)
        {
            LoopDrawingView drawingView = new LoopDrawingView(loopViewModel, EmptyLibraryFactory.Instance, _host)
            {
                Dock = DockStyle.Fill,
                Document = document,
                GlobalVisibility =
                {
                    ShowGuidelines = false,
                    ShowPorts = false
                },
                Grid =
                {
                    Visible = false
                },
                HorizontalRuler = { Visible = false },
                VerticalRuler = { Visible = false },
                WindowBackColor = document.BackgroundStyle.FillStyle.GetPrimaryColor().ToColor(),
                InteractiveAppearance =
                {
                    SelectedStrokeStyle = new NStrokeStyle(1.2f, Color.Blue),
                    SelectedTextFillStyle = new NColorFillStyle(Color.Blue)
                }
            };

            return drawingView;
        }
        /// <summary>
        /// Builds one description per command together with its enabled check over the current
        /// selection. Add-group needs exactly the root selected; edit-group and add-screen need
        /// exactly one group; remove needs exactly one node of any kind; edit-screen needs exactly
        /// one screen. Copy checks need every selected node to be a screen, or every one a group
        /// for the group variants, and paste also requires the service to report something to
        /// paste.
        /// </summary>
        private Dictionary<ITreeNodeCommand, ICommandDescription> CreateCommandDescriptions()
        {
            return new Dictionary<ITreeNodeCommand, ICommandDescription>
            {
                {
                    _addLoopCommand, new TreeNodeCommandDescription(
                        _addLoopCommand,
                        () => _selectedTreeNodes.Count() == 1 &&
                                _selectedTreeNodes.Single() is LoopsViewModel)
                        {
                            Text = Resources.AddLoop,
                            Description = Resources.AddNewLoop,
                            Image = Resources.ScreenAdd_16,
                        }
                },
                {
                    _editLoopCommand, new TreeNodeCommandDescription(
                        _editLoopCommand,
                        () => _selectedTreeNodes.Count() == 1 &&
                                _selectedTreeNodes.Single() is LoopViewModel)
                        {
                            Text = Resources.EditLoop,
                            Image = Resources.GroupEdit_16
                        }
                },
                {
                    _removeCommand, new TreeNodeCommandDescription(
                        _removeCommand,
                        () => _selectedTreeNodes.Count() == 1)
                        {
                            Text = Resources.String27,
                            Image = Resources.ScreenDel_16
                        }
                },
                {
                    _addScreenCommand, new TreeNodeCommandDescription(
                        _addScreenCommand,
                        () => _selectedTreeNodes.Count() == 1 &&
                                _selectedTreeNodes.Single() is LoopViewModel)
                        {
                            Text = Resources.String24,
                            Image = Resources.ScreenAdd_16
                        }
                },
                {
                    _editScreenCommand, new TreeNodeCommandDescription(
                        _editScreenCommand,
                        () => _selectedTreeNodes.Count() == 1 &&
                                _selectedTreeNodes.Single() is ScreenViewModel)
                        {
                            Text = Resources.String26,
                            Image = Resources.ScreenEdit_16
                        }
                },
                {
                    _copyCommand, new TreeNodeCommandDescription(
                        _copyCommand,
                        () => _selectedTreeNodes.All(n => n is ScreenViewModel))
                        {
                            Text = Resources.CopyString,
                            Image = Owen.ExternalInterfaces.Properties.Resources.Copy_16
                        }
                },
                {
                    _pasteCommandScreen, new TreeNodeCommandDescription(
                        _pasteCommandScreen,
                        () => _selectedTreeNodes.All(n => n is ScreenViewModel)
                            && _selectedTreeNodes
                            .Cast<ScreenViewModel>()
                            .Select(s => s.Parent)
                            .Distinct()
                            .Count() == 1
                                && _screenCopyPasteService.CanPaste())
                        {
                            Text = Resources.PasteString,
                            Image = Owen.ExternalInterfaces.Properties.Resources.Paste_16
                        }
                },
                {
                    _copyScreensFromGroupCommand, new TreeNodeCommandDescription(
                        _copyScreensFromGroupCommand,
                        () => _selectedTreeNodes.All(n => n is LoopViewModel))
                        {
                            Text = Resources.CopyScreens,
                            Image = Owen.ExternalInterfaces.Properties.Resources.Copy_16
                        }
                },
                {
                    _pasteCommand, new TreeNodeCommandDescription(
                        _pasteCommand,
                        () => _selectedTreeNodes.All(n => n is LoopViewModel)
                                && _screenCopyPasteService.CanPaste())
                        {
                            Text = Resources.PasteString,
                            Image = Owen.ExternalInterfaces.Properties.Resources.Paste_16
                        }
                }
            };
        }
        /// <summary>
        /// Cancels a group rename when any sibling node already shows the requested text, after
        /// showing a message with that name. A group without a parent is checked against an empty
        /// set, so its rename passes.
        /// </summary>
        private void OnLoopNameChanging(object o, ActionEventArgs<string> e)
        {

            LoopViewModel loopViewModel = (LoopViewModel)o;
            string loopName = e.Value;

            if (!IsNameUnique(loopName, loopViewModel.Parent?.Children ?? Enumerable.Empty<ITreeNodeDescription>()))
            {
                _host.ShowMessage(
                    string.Format(Resources.VisualizationNodeNameMustBeUnique, loopName), 
                    MessageBoxButtons.OK, OwenSystemImages.Exclamation);
                e.Canceled = true;
            }
        }
        /// <summary>
        /// Current-culture comparison is case-sensitive, so "Loop 1" and "loop 1" count as
        /// different names.
        /// </summary>
        private static bool IsNameUnique(string name, IEnumerable<ITreeNodeDescription> nodes)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException(nameof(nodes));
            }
            return !nodes.Any(item => string.Equals(item.Text, name, StringComparison.CurrentCulture));
        }

        /// <summary>
        /// Base for the formats that restore the tree from, or write it to, a project stream. Both
        /// static document helpers use the same section name, so a document written by
        /// SerializeDocument can be read back by DeserializeDocument.
        /// </summary>
        [Serializable]
        internal abstract class BaseSerializationService
        {
            /// <summary>
            /// Section key under which the drawing document is stored in the persistent document.
            /// </summary>
            protected const string ManagerScreensSectionName = "ManagerScreens";

            public abstract void Deserialize(IFormatter formatter, Stream stream, VisualizationTree visualizationTree);

            public abstract void Serialize(IFormatter formatter, Stream stream, VisualizationTree visualizationTree);
            
            /// <summary>
            /// Loads a binary persistent document and returns the object stored in the
            /// ManagerScreens section. A failed load throws SerializationException with
            /// Resources.String79; an object that is not a drawing document fails the cast.
            /// </summary>
            internal static NDrawingDocument DeserializeDocument(Stream stream)
            {
                NPersistencyManager manager = new NPersistencyManager
                {
                    PersistentDocument = new NPersistentDocument()
                };

                if (!manager.LoadFromStream(stream, PersistencyFormat.Binary, null))
                {
                    throw new SerializationException(Resources.String79);
                }

                return (NDrawingDocument)manager.GetObjectFromSection(ManagerScreensSectionName);
            }

            /// <summary>
            /// Wraps the document in a single ManagerScreens section and saves it in binary; a
            /// failed save throws SerializationException with Resources.String89.
            /// </summary>
            internal static void SerializeDocument(NDrawingDocument document, Stream stream)
            {
                NPersistentDocument persistentDocument = new NPersistentDocument
                {
                    Sections =
                    {
                        new NPersistentSection(ManagerScreensSectionName, document)
                    }
                };
                NPersistencyManager persistencyManager = new NPersistencyManager
                {
                    PersistentDocument = persistentDocument
                };
                if (!persistencyManager.SaveToStream(stream, PersistencyFormat.Binary, null))
                {
                    throw new SerializationException(Resources.String89);
                }
            }
            /// <summary>
            /// Lazy: screen nodes are created only when the result is enumerated, and each
            /// enumeration creates new nodes with their own PropertyChanged subscription, so
            /// callers enumerate it once.
            /// </summary>
            protected static IEnumerable<ITreeNodeDescription> CreateScreenViewModels(LoopViewModel loopViewModel,
                VisualizationTree visualizationTree)
            {
                return loopViewModel
                    .GetScreenShapes()
                    .Select(item => visualizationTree.CreateScreenViewModel(item.ScreenProperty.Screen,
                        item, loopViewModel));
            }
        }

        /// <summary>
        /// Reads the legacy format, in which one diagram document holds all screens. Only one
        /// shared instance exists, and this format can be read but not written.
        /// </summary>
        internal sealed class OldSerializationService : BaseSerializationService
        {
            private static readonly BaseSerializationService _instance = new OldSerializationService();
            public static BaseSerializationService Instance => _instance;

            private OldSerializationService()
            {}

            /// <summary>
            /// Turns the whole legacy document into a single group named from Resources.Loop plus "
            /// 1" under a new root, which is appended to the tree rather than replacing it.
            /// </summary>
            public override void Deserialize(IFormatter formatter, Stream stream, VisualizationTree visualizationTree)
            {
                NDrawingDocument document = DeserializeDocument(stream);
                LoopsViewModel loops = new LoopsViewModel(Enumerable.Empty<ICommandDescription>(), EmptyTreeNodeCommand.Instance);
                LoopViewModel loopViewModel = visualizationTree.CreateLoopViewModel(
                    new Loop(document)
                    {
                        Name = Resources.Loop + " 1"
                    },
                    loops);

                loopViewModel.Children.AddRange(CreateScreenViewModels(loopViewModel, visualizationTree), true);
                loops.Children.Add(loopViewModel, true);
                visualizationTree._treeNodeDescriptions.Add(loops, true);
            }

            public override void Serialize(IFormatter formatter, Stream stream, VisualizationTree visualizationTree)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reads and writes the tree as a formatter-serialized list of sections, one per root node
        /// that can produce a section.
        /// </summary>
        [Serializable]
        internal sealed class SerializationVer1Service : BaseSerializationService
        {
            public override void Deserialize(IFormatter formatter, Stream stream, VisualizationTree visualizationTree)
            {
                // Requires exactly one section named "Loops"; Single throws if there is none or
                // more than one. Each child of it must carry a Loop object, or the cast throws.
                List<SerializationSection> sections = (List<SerializationSection>)formatter.Deserialize(stream);
                SerializationSection section = sections.Single(item => string.Equals(item.Name, "Loops", StringComparison.InvariantCulture));

                LoopsViewModel loops = new LoopsViewModel(
                    Enumerable.Empty<ICommandDescription>(),
                    EmptyTreeNodeCommand.Instance);

                foreach (SerializationSection child in section.Children)
                {
                    Loop loopSection = (Loop)child.Object;

                    LoopViewModel loopViewModel = visualizationTree.CreateLoopViewModel(loopSection, loops);
                    loopViewModel.Children.AddRange(CreateScreenViewModels(loopViewModel, visualizationTree), true);

                    loops.Children.Add(loopViewModel, true);
                }

                // As in the legacy reader, the rebuilt root is appended to TreeNodeDescriptions
                // instead of replacing its contents.
                visualizationTree.TreeNodeDescriptions.Add(loops, true);
            }

            public override void Serialize(IFormatter formatter, Stream stream, VisualizationTree visualizationTree)
            {
                // The sections are copied into a List first, since the lazy iterator is not a
                // serializable type, and Deserialize expects a List of sections back.
                formatter.Serialize(stream, GetSerializationSections(visualizationTree.TreeNodeDescriptions).ToList());
            }

            /// <summary>
            /// Only root nodes are visited; a root that does not implement
            /// ISerializationSectionFactory is skipped without error.
            /// </summary>
            private static IEnumerable<SerializationSection> GetSerializationSections(IEnumerable<ITreeNodeDescription> treeNodeDescriptions)
            {
                foreach (ITreeNodeDescription item in treeNodeDescriptions)
                {
                    if (!(item is ISerializationSectionFactory serializationSectionFactory))
                    {
                        continue;
                    }

                    SerializationSection section = serializationSectionFactory.CreateSerializationSection();

                    yield return section;
                }
            }
        }
    }
}
