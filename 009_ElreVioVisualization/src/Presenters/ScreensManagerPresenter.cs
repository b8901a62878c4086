/*
 * Binds a hierarchy of tree node descriptions to a Nevron tree view and keeps the two in step,
 * while showing the selected node's properties in a PropertyGrid and running toolbar and
 * context-menu commands. GetTreeNodeFromDescription builds one NTreeNode per description
 * recursively, records the node's child collection against the description's Children list in a
 * ConditionalWeakTable, and subscribes weakly to list and property changes. OnListChanged and
 * OnTreeNodeDescriptionPropertyChanged then use that table to insert, remove or clear nodes and to
 * update text or tooltips. Selection flows from tree notifications through OnSelectionChanged to
 * the property grid and the facade. ResetData and Deserialize switch list events off while the
 * model reloads, then rebuild the tree through InitializeTreeView.
 */
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Infrastructure.Adapters;
using ElreVio.Visualization.Properties;
using MVP;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Annotations;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using Owen.General.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ElreVio.Visualization.Presenters
{
    /// <summary>
    /// Serves as the screens tree presenter and also as a message sink that forwards to the host.
    /// </summary>
    internal sealed class ScreensManagerPresenter : BaseViewModel, IScreensManagerPresenter, IShowingMessage
    {
        /// <summary>
        /// Not null-checked here. It receives the drop checks, key handling, selection, analysis,
        /// size and default-tree requests.
        /// </summary>
        private readonly BaseVisualizationModuleFacade _visualizationModuleFacade;
        private readonly IVisualizationTree _visualizationTree;
        /// <summary>
        /// Also cast to Control for the view list and to NTreeViewEx for the root node collection,
        /// so the implementation must be both.
        /// </summary>
        private readonly IVisualizationTreeView _treeView;
        private readonly IHostContract _host;
        /// <summary>
        /// Filled by FillInToolbar. Each action recomputes one toolbar command's Enabled state from
        /// the current selection when the caller runs it.
        /// </summary>
        private readonly List<Action> _updateCommandActions;
        private readonly PropertyGrid _propertyGrid;
        /// <summary>
        /// Maps each description's Children list to the NTreeNodeCollection of the node built for
        /// it, and that collection's Owner is the node itself. Change events raised on a list can
        /// therefore find the nodes to edit. The keys are weak, so entries go away once a list is
        /// unreferenced.
        /// </summary>
        private readonly ConditionalWeakTable<IList<ITreeNodeDescription>, NTreeNodeCollection> _bindingTreeNodes;
        /// <summary>
        /// Small information icon placed over the tree's top-right corner by
        /// CorrectHelpLabelLayout; its tooltip explains dropping with Shift.
        /// </summary>
        private readonly NRichTextLabel _helpLabel;

        public ScreensManagerPresenter(IVisualizationTreeView treeView, IVisualizationTree visualizationTree, 
            BaseVisualizationModuleFacade visualizationModuleFacade, IHostContract host)
        {
            _visualizationModuleFacade = visualizationModuleFacade;
            _visualizationTree = visualizationTree ?? throw new ArgumentNullException(nameof(visualizationTree));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _treeView = treeView;
            // Categorized grid with no toolbar. It shows only the single selected node's element,
            // as chosen in UpdatePropertyGrid.
            _propertyGrid = new PropertyGrid
            {
                ToolbarVisible = false,
                PropertySort = PropertySort.Categorized
            };
            _updateCommandActions = new List<Action>();
            _bindingTreeNodes = new ConditionalWeakTable<IList<ITreeNodeDescription>, NTreeNodeCollection>();

            _helpLabel = new NRichTextLabel
            {
                Width = 16,
                Height = 16,
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                SizeToContent = true,
                StrokeInfo = { Draw = false },
                ShadowInfo = { Draw = false },
                FillInfo = { FillStyle = FillStyle.Solid, Color = Color.White },
                TooltipInfo =
                {
                    CaptionText = $"<b>{Resources.Information}</b>",
                    CaptionImage = Resources.Information_16,
                    FooterText = "<br/>" + Resources.DropWithButtonShift.Replace(Environment.NewLine, "<br/>"),
                    VisibleDuration = -1,
                    InitialDelay = 100
                }
            };
            ((NImageAndTextItem)_helpLabel.Item).Image = Resources.Information_16;

            // The handler is weak, so the description list holding it does not keep this presenter
            // alive. The root list is never added to _bindingTreeNodes; OnListChanged uses the tree
            // view's own nodes for it.
            _visualizationTree.TreeNodeDescriptions.ListChanged += new WeakEventHandler<ListChangedEventArgs>(OnListChanged).Handler;
            // After each edit the grid asks the edited object for a validation error and shows it.
            _propertyGrid.PropertyValueChanged += OnPropertyGridPropertyValueChanged;
        }
        

        #region IScreensManagerPresenter Members

        /// <summary>
        /// Top-level descriptions become nodes as InitializeTree enumerates them, and each node
        /// builds its children recursively. Lists that are already bound reuse their existing
        /// nodes.
        /// </summary>
        public void InitializeTreeView()
        {
            _treeView.InitializeTree(GetTreeNodesFromDescriptions(_visualizationTree.TreeNodeDescriptions));
            return;
        }

        public IEnumerable<Action> GetUpdateCommandActions()
        {
            return _updateCommandActions;
        }

        /// <summary>
        /// Key handling is left entirely to the facade, which also receives the tree model.
        /// </summary>
        public void OnTreeViewKeyDown(KeyEventArgs e)
        {
            _visualizationModuleFacade.HandleTreeViewKeyDown(_visualizationTree, e);
            return;
        }

        /// <summary>
        /// Keeps the label's fill matching the current palette's window colour, so the icon blends
        /// with the tree's background.
        /// </summary>
        public void OnTreeViewBackColorChanged()
        {
            _helpLabel.FillInfo.Color = NUIManager.Palette.Window;
            return;
        }

        public void CorrectHelpLabelLayout()
        {
            // Example: a view rectangle with Right 300 and Y 0 and a 16-pixel-wide label gives
            // (282, 2). That is two pixels in from the top-right corner.
            var location = new Point(_treeView.ViewRectangle.Right - _helpLabel.Width - 2, _treeView.ViewRectangle.Y + 2);
            // Assigns only when the position differs, so repeated calls with an unchanged layout
            // leave the label alone.
            if (!Equals(location, _helpLabel.Location))
            {
                _helpLabel.Location = location;
            }
            return;
        }

        private void OnPropertyGridPropertyValueChanged(object o, PropertyValueChangedEventArgs e)
        {
            var propertyGrid = (PropertyGrid)o;
            // The null-conditional chain yields null when the selected object does not implement
            // IDataErrorInfo. Otherwise its indexer is asked for the error on the changed
            // property's name.
            var error = (propertyGrid.SelectedObject as IDataErrorInfo)?[e.ChangedItem.PropertyDescriptor?.Name];
            if (error != null)
            {
                // Non-null text is shown as an exclamation message. The edited value is not
                // reverted here.
                _host.ShowMessage(error, MessageBoxButtons.OK, OwenSystemImages.Exclamation, null, null);
            }
            return;
        }

        /// <summary>
        /// Cancels the drop when the facade rejects it. A missing argument leaves Canceled
        /// untouched.
        /// </summary>
        public void OnTreeViewItemDragDroping(ActionEventArgs<NLightUIItemDragDropEventArgs> e)
        {
            var args = e.Value;
            if (args == null)
            {
                return;
            }

            e.Canceled = !_visualizationModuleFacade.CanDropNodeToTree(_treeView, args);
            return;
        }

        /// <summary>
        /// Only changes the cursor to No while dragging over a target the facade rejects; the drop
        /// itself is checked in OnTreeViewItemDragDroping.
        /// </summary>
        public void OnTreeNodeItemDrag(NTreeNode node, NLightUIItemDragDropEventArgs e)
        {
            if (!_visualizationModuleFacade.CanDropNodeToTree(_treeView, e))
            {
                e.Cursor = Cursors.No;
            }
            return;
        }

        /// <summary>
        /// A right click on a node that is already selected keeps the whole selection, so the
        /// context menu acts on all selected nodes. A right click elsewhere replaces the selection
        /// with that node alone. Other buttons are ignored.
        /// </summary>
        public void OnTreeNodeMouseDown(NTreeNode treeNode, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (treeNode == null)
                {
                    return;
                }
                // Contains<object> compares the node's Tag with the selected description objects.
                if (_visualizationTree.SelectedNodeDescriptions.Contains<object>(treeNode.Tag))
                {
                    return;
                }
                _visualizationTree.SelectedNodeDescriptions = new List<ITreeNodeDescription> { (ITreeNodeDescription)treeNode.Tag };
                treeNode.Selected = true;
            }
            return;
        }

        public void OnTreeViewItemNotify(NLightUIItemNotifyData data)
        {
            switch (data.NotifyCode)
            {
                case LightUINotifyCode.NodeDoubleClicked:
                {
                    var sender = (NTreeNode) data.Sender;
                    // Only nodes without children run a default command on double-click.
                    if (sender.Nodes.Count == 0 && sender.Tag is ITreeNodeDescription nodeDescription)
                    {
                        try
                        {
                            // A null default command does nothing. Otherwise it runs with a
                            // one-item sequence holding this description.
                            nodeDescription.GetDefaultCommand()
                                ?.Execute(Enumerable.Repeat(nodeDescription, 1));
                        }
                        catch (Exception exception)
                        {
                            // GetBaseException removes wrapping exceptions so the innermost cause
                            // is shown.
                            _host.ShowErrorMessageWithDetails(exception.GetBaseException(), null);
                        }
                    }
                    break;
                }
                case LightUINotifyCode.SelectionChanged:
                    // Multi-select is judged from the modifier keys held at the moment the
                    // notification arrives.
                    OnSelectionChanged((NTreeNode)data.Sender, IsMultiselect());
                    break;
                // Expand and collapse are listed explicitly and ignored, as are any other codes.
                case LightUINotifyCode.TreeNodeExpanded:
                case LightUINotifyCode.TreeNodeCollapsed:
                    break;
                case LightUINotifyCode.ItemDrag:
                    // Handled is set when IsWrongDrag reports that the drag mixes node types.
                    data.Handled = IsWrongDrag(data);
                    break;
            }
            return;

            // Returns true only while Ctrl or Shift is held and the dragged node's Tag type
            // differs from the first selected node's Tag type. For example, dragging a node of
            // another description class into a selection of screens gives true. Without modifiers
            // it always returns false.
            bool IsWrongDrag(NLightUIItemNotifyData d)
            {
                var selectedNodes = _treeView.GetSelectedTreeNodes().ToList();
                var node = d.Sender as NTreeNode;
                if (node == null || !IsMultiselect())
                {
                    return false;
                }

                return selectedNodes.Any() && node.Tag.GetType() != selectedNodes.First()?.Tag.GetType();
            }
        }

        /// <summary>
        /// Compares the whole modifier state exactly, so Ctrl or Shift or both counts, but Ctrl+Alt
        /// or Shift+Alt does not.
        /// </summary>
        private static bool IsMultiselect()
        {
            return Control.ModifierKeys == Keys.Control ||
                   Control.ModifierKeys == Keys.Shift ||
                   Control.ModifierKeys == (Keys.Shift | Keys.Control);
        }

        /// <summary>
        /// In single-select mode every other selected node is deselected first. The property grid
        /// is then updated, and the facade is told the new selection.
        /// </summary>
        private void OnSelectionChanged([CanBeNull] NTreeNode selectedNode, bool isMultiSelect = false)
        {
            var selectedNodes = _treeView.GetSelectedTreeNodes().ToList();
            if (selectedNode != null && !isMultiSelect)
            {
                foreach (var node in selectedNodes.Except(Enumerable.Repeat(selectedNode, 1)))
                {
                    node.Selected = false;
                }
            }

            // A null node gives a null description, which clears the grid and sends an empty
            // selection.
            var nodeDescription = (ITreeNodeDescription)selectedNode?.Tag;
            UpdatePropertyGrid(nodeDescription);

            // In multi-select the facade gets every selected node's description, with
            // non-description tags filtered out. Otherwise it gets only this node's description,
            // or nothing.
            _visualizationModuleFacade.SelectTreeNodes(isMultiSelect
                ? selectedNodes.Select(n => n.Tag).OfType<ITreeNodeDescription>()
                : nodeDescription != null ? Enumerable.Repeat(nodeDescription, 1) : Enumerable.Empty<ITreeNodeDescription>(),
                _visualizationTree);
            return;
        }

        /// <summary>
        /// The handler is removed from the old object before swapping, so only the displayed object
        /// can trigger refreshes.
        /// </summary>
        private void UpdatePropertyGrid([CanBeNull] ITreeNodeDescription nodeDescription)
        {
            if (_propertyGrid.SelectedObject is INotifyPropertyChanged oldSelectedObject)
            {
                oldSelectedObject.PropertyChanged -= OnTreeNodePropertyChanged;
            }

            // The grid shows something only when exactly one node is selected and its description
            // is an ISelectableElement. With two nodes selected, for example, the grid is cleared.
            object selectedObject = _treeView.GetSelectedTreeNodes().Count() == 1
                    ? (nodeDescription as ISelectableElement)?.GetSelectableElementProperty()
                    : null;
            _propertyGrid.SelectedObject = selectedObject;

            if (selectedObject is INotifyPropertyChanged newSelectedObject)
            {
                newSelectedObject.PropertyChanged += OnTreeNodePropertyChanged;
            }

            // Runs even when the grid was cleared.
            _propertyGrid.ExpandAllGridItems();
            return;
        }

        #endregion

        /// <summary>
        /// Refreshes the grid so changes made to the shown object elsewhere appear in it.
        /// </summary>
        private void OnTreeNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _propertyGrid.Refresh();
        }

        public List<Control> VisualizationItemView
        {
            // Builds a new list on each read, with the help label ahead of the tree view.
            get { return new List<Control> { _helpLabel, (Control)_treeView }; }
        }

        public Control PropertyView
        {
            get { return _propertyGrid; }
        }

        public void ShowDefaultPage()
        {
            _visualizationTree.ShowDefaultPage();
            return;
        }

        public IVisualObject AnaliseVisualization(IBuilderFacade buildingFacade)
        {
            return _visualizationModuleFacade.AnalizeVisualization(_visualizationTree, buildingFacade);
        }

        public int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
        {
            return _visualizationModuleFacade.GetVisualizationAllocatedSize(visualizationData, constantData);
        }

        /// <summary>
        /// Replaces the toolbar's commands with one per tree toolbar command. Each Click executes
        /// against the current selection.
        /// </summary>
        public void FillInToolbar(NCommandCollection commandCollection)
        {
            // Children are disposed before the collection is cleared, so the old commands are
            // released and not just detached.
            commandCollection.DisposeChildren();
            commandCollection.Clear();
            foreach (var commandDescription in _visualizationTree.ToolbarCommands)
            {
                var command = new NCommand(new NCommandProperties { Text = commandDescription.Text, TooltipText = commandDescription.Description });
                command.Properties.ImageInfo.Image = commandDescription.Image;
                command.Click += (a, b) => ExecuteCommand(commandDescription.Command);
                // The closure captures this command and its description. Running it later sets
                // Enabled from whatever is selected at that time.
                _updateCommandActions.Add(() => command.Enabled = commandDescription.GetEnabledStateByTreeNodes(_visualizationTree.SelectedNodeDescriptions));
                commandCollection.Add(command);
            }
            return;
        }

        public IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions()
        {
            return _visualizationTree.TreeNodeDescriptions;
        }

        /// <summary>
        /// List events are switched off while the facade loads the default tree, so partial changes
        /// do not edit nodes one by one. The tree is then rebuilt in full.
        /// </summary>
        public void ResetData()
        {
            var nodeDescriptions = _visualizationTree.TreeNodeDescriptions;
            nodeDescriptions.RaiseListChangedEvents = false;
            _visualizationModuleFacade.LoadDefaultTree(_visualizationTree);
            nodeDescriptions.RaiseListChangedEvents = true;
            InitializeTreeView();
            return;
        }

        public IEnumerable<byte> Serialize(ISerializeCommandProcessor commandProcessor)
        {
            // Returns whatever the processor produces for a command wrapping the tree model.
            return commandProcessor.Handle(new SerializeCommand(_visualizationTree));
        }

        public void Deserialize(IEnumerable<byte> data, IDeserializeCommandProcessor commandProcessor)
        {
            var nodeDescriptions = _visualizationTree.TreeNodeDescriptions;
            // As in ResetData, events stay off while the data loads and the tree is rebuilt
            // afterwards. If Handle throws, events are still switched back on before the exception
            // propagates.
            nodeDescriptions.RaiseListChangedEvents = false;
            try
            {
                // ToArray materialises the incoming sequence once before it is handed to the
                // command.
                commandProcessor.Handle(new DeserializeCommand(data.ToArray(), _visualizationTree));
            }
            finally
            {
                nodeDescriptions.RaiseListChangedEvents = true;
            }
            InitializeTreeView();
        }

        #region IShowingMessage Members

        public DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image, IWin32Window owner = null, IHyperLinkProcessor hyperLinkProcessor = null)
        {
            return _host.ShowMessage(text, buttons, image, owner, hyperLinkProcessor);
        }

        public void ShowNotification(string title, string message, Image image)
        {
            // This sink does not support notifications; only messages and error details are
            // forwarded.
            throw new NotSupportedException();
        }

        public void ShowErrorMessageWithDetails(Exception exception, IWin32Window owner)
        {
            _host.ShowErrorMessageWithDetails(exception, owner);
            return;
        }

        #endregion

        /// <summary>
        /// Returns null when there are no commands, so the node gets no context menu.
        /// </summary>
        private NContextMenu CreateContextMenu(ITreeNodeDescription nodeDescription, IEnumerable<ICommandDescription> commandDescriptions)
        {
            var commands = commandDescriptions.ToList();
            if (commands.Count == 0)
            {
                return null;
            }

            var contextMenu = new NContextMenu();

            // This flag carries across the projection. A separator sets it and yields null, and
            // the next real command starts a group and clears it. For example, [Copy, separator,
            // Delete] gives Copy and Delete, with BeginGroup set on Delete. Separators are matched
            // by reference to the shared instance.
            var beginGroup = false;
            contextMenu.Commands.AddRange(commands.Select(item =>
            {
                if (item == SeparatorCommandDescription.Instance)
                {
                    beginGroup = true;
                    return null;
                }
                // Tag keeps the description so OnContextMenuShowing can recompute the enabled
                // state.
                var command = new NCommand(new NCommandProperties { Text = item.Text, BeginGroup = beginGroup, Tag = item });
                beginGroup = false;
                command.Properties.ImageInfo.Image = item.Image;
                command.Click += (a, b) => ExecuteCommand(item.Command);
                return command;
            }).Where(item => item != null).ToArray());
            // Enabled states are recomputed each time the menu opens, not fixed when it is built.
            contextMenu.Showing += OnContextMenuShowing;
            return contextMenu;
        }

        private void OnContextMenuShowing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (var command in ((NContextMenu)sender).Commands.Cast<NCommand>())
            {
                var cd = command.Properties.Tag as ICommandDescription;
                // Commands without a description stay enabled.
                command.Enabled = cd == null || cd.GetEnabledStateByTreeNodes(_visualizationTree.SelectedNodeDescriptions);
            }
            return;
        }
        
        /// <summary>
        /// Runs against all selected descriptions, not only the clicked node. Failures are shown as
        /// the innermost exception.
        /// </summary>
        private void ExecuteCommand(ITreeNodeCommand command)
        {
            try
            {
                command.Execute(_visualizationTree.SelectedNodeDescriptions);
            }
            catch (Exception exception)
            {
                _host.ShowErrorMessageWithDetails(exception.GetBaseException(), null);
            }
            return;
        }

        /// <summary>
        /// Keeps a bound node collection in the same order as its description list, so list indexes
        /// can be used directly as node indexes.
        /// </summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            var nodeDescriptions = sender as IList<ITreeNodeDescription>;
            if (nodeDescriptions == null)
            {
                // Only description lists are expected as senders.
                throw new InvalidOperationException();
            }

            NTreeNodeCollection treeNodes;
            // The root list's nodes are the tree view's own.
            if (ReferenceEquals(nodeDescriptions, _visualizationTree.TreeNodeDescriptions))
            {
                treeNodes = ((NTreeViewEx)_treeView).Nodes;
            }
            else if (!_bindingTreeNodes.TryGetValue(nodeDescriptions, out treeNodes))
            {
                // A child list that was never bound through GetTreeNodeFromDescription has no
                // nodes to edit.
                throw new InvalidOperationException();
            }

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                {
                    // Builds or reuses the node for the new item and inserts it at the same index,
                    // preserving the matching order.
                    var newTreeNode = GetTreeNodeFromDescription(nodeDescriptions[e.NewIndex]);
                    treeNodes.Insert(e.NewIndex, newTreeNode);

                    // Expands the parent so the new node is visible, and fully expands the new
                    // node when it already has children.
                    var parent = (NTreeNode)newTreeNode.Parent;
                    if (parent != null)
                    {
                        if (!parent.IsExpanded)
                        {
                            parent.Expand();
                        }
                    }
                    if (newTreeNode.Nodes.Count > 0 && !newTreeNode.IsExpanded)
                    {
                        newTreeNode.ExpandAll();
                    }
                }
                    break;
                case ListChangedType.ItemDeleted:
                {
                    // For a deletion NewIndex is the removed position, which matches the node's
                    // position because the orders agree.
                    var deletingTreeNode = treeNodes[e.NewIndex];
                    treeNodes.Remove(deletingTreeNode);
                    if (deletingTreeNode.Selected)
                    {
                        // When the removed node was selected, a null selection clears the property
                        // grid and sends an empty selection to the facade.
                        OnSelectionChanged(null);
                    }
                }
                    break;
                case ListChangedType.Reset:
                    // Reset only clears the nodes; ResetData and Deserialize rebuild them. Other
                    // change types are ignored.
                    treeNodes.Clear();
                    break;
            }
            return;
        }

        private void OnTreeNodeDescriptionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var nodeDescription = (ITreeNodeDescription)sender;
            // The description's Children list is the key to its node, reached through the
            // collection's Owner.
            if (!_bindingTreeNodes.TryGetValue(nodeDescription.Children, out var treeNodes))
            {
                throw new InvalidOperationException();
            }

            switch (e.PropertyName)
            {
                // Text goes to the node's text and Description to its tooltip's ContentText; other
                // property names are ignored.
                case "Text":
                    SetTreeNodePropertyValue(treeNodes.Owner, nodeDescription.Text, "Text");
                    break;
                case "Description":
                    SetTreeNodePropertyValue(((NTreeNode)treeNodes.Owner).TooltipInfo, nodeDescription.Description, "ContentText");
                    break;
            }
            return;
        }

        private static void SetTreeNodePropertyValue(object obj, object value, string propertyName)
        {
            // Sets the value by reflection and throws when the object has no public property of
            // that name.
            var prop = obj.GetType().GetProperty(propertyName);
            if (prop == null)
            {
                throw new InvalidOperationException();
            }

            prop.SetValue(obj, value, null);
        }

        private IEnumerable<NTreeNode> GetTreeNodesFromDescriptions(IEnumerable<ITreeNodeDescription> descriptions)
        {
            // Lazy: nodes are built only when the result is enumerated.
            return descriptions.Select(GetTreeNodeFromDescription);
        }

        private NTreeNode GetTreeNodeFromDescription(ITreeNodeDescription description)
        {
            var children = description.Children;
            // An already bound Children list means the node exists, so it is returned without
            // subscribing again.
            if (_bindingTreeNodes.TryGetValue(children, out var treeNodes))
            {
                return (NTreeNode) treeNodes.Owner;
            }
            
            var treeNode = CreateTreeNode(description);
            // The binding is registered before the children are built, so events for this list can
            // already find its nodes.
            _bindingTreeNodes.Add(children, treeNode.Nodes);
            // Both subscriptions are weak, as for the root list.
            children.ListChanged += new WeakEventHandler<ListChangedEventArgs>(OnListChanged).Handler;
            description.PropertyChanged += new WeakEventHandler<PropertyChangedEventArgs>(OnTreeNodeDescriptionPropertyChanged).Handler;

            var nodes = treeNode.Nodes;
            // ToArray builds every child node recursively, and the collection is suspended while
            // they are added in one batch.
            nodes.Suspend();
            nodes.AddRange(GetTreeNodesFromDescriptions(description.Children).ToArray());
            nodes.Resume();
            return treeNode;
        }

        private NTreeNode CreateTreeNode(ITreeNodeDescription nodeDescription)
        {
            // Tag links the node back to its description, which the selection, drag and command
            // code rely on. The context menu is built once, here.
            var treeNode = new NTreeNode { Tag = nodeDescription };
            treeNode.Text = nodeDescription.Text;
            treeNode.Image = nodeDescription.Image;
            treeNode.ContextMenu = CreateContextMenu(nodeDescription, nodeDescription.GetContextMenuCommands());
            return treeNode;
        }
    }
}
