using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Persistency;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;
using ElreVio.LibraryGraphDisplay.ScreensTransitions.Editor;
using ElreVio.LibraryGraphDisplay.Tree.Models;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

// The tree's commands on screens and groups.
namespace ElreVio.LibraryGraphDisplay.Tree.Commands
{
    internal sealed class AddScreenCommand : BaseCommand
    {
        private readonly VisualizationTreeModel _tree;
        private readonly IHostProject _host;

        public AddScreenCommand(VisualizationTreeModel tree, IHostProject host) : base(Resources.AddScreen, Resources.DescriptionForAddScreen, null)
        {
            _tree = tree;
            _host = host;
        }

        /// <summary>
        /// Screens are added only to groups.
        /// </summary>
        public override bool CanExecute(ITreeNode node) => node is GroupNode;

        public override void Execute(ITreeNode node)
        {
            // Any other node is refused with ArgumentException.
            _tree.AddScreen(node as GroupNode ?? throw new ArgumentException(Resources.WrongTreeNodeType));
            _host.NotifyOnVisualizationChanges(true);
        }
    }

    /// <summary>
    /// Deletes screens and groups; their controls' variables are unbound and the transitions from and to
    /// their screens go with them.
    /// </summary>
    internal sealed class DeleteNodeCommand : BaseCommand
    {
        private readonly VisualizationTreeModel _tree;
        private readonly IHostProject _host;
        private readonly IMessenger _messenger;

        public DeleteNodeCommand(VisualizationTreeModel tree, IHostProject host, IMessenger messenger) : base(Resources.Delete, Resources.DescriptionForDelete, null)
        {
            _tree = tree;
            _host = host;
            _messenger = messenger;
        }

        /// <summary>
        /// Only group and screen nodes can be deleted.
        /// </summary>
        public override bool CanExecute(ITreeNode node) => node is GroupNode || node is ScreenNode;

        /// <summary>
        /// An empty selection cannot be deleted; a mix of groups and screens can.
        /// </summary>
        public override bool CanExecute(IEnumerable<ITreeNode> nodes) => nodes.Any() && nodes.All(CanExecute);

        /// <summary>
        /// A single node takes the same path as a selection.
        /// </summary>
        public override void Execute(ITreeNode node) => Execute(node.ToEnumerable());

        public override void Execute(IEnumerable<ITreeNode> nodes)
        {
            var selected = nodes.ToList();
            // Screens picked directly plus the screens of picked groups; Distinct keeps a screen
            // picked with its group to one entry.
            var screens = selected.OfType<ScreenNode>().Concat(selected.OfType<GroupNode>().SelectMany(g => g.Screens)).Distinct().ToList();
            // The controls' variable bindings are released before the screens go.
            screens.SelectMany(s => s.ScreenModel.InteractiveElements).OfType<ControlModel>().ForEach(c => c.SendReferences(false));
            // Sent while the nodes are still in the tree; TransitionsConsistencyService removes
            // the transitions and button actions tied to these screens.
            _messenger.Send(new ScreensRemovedMessage(screens.Select(s => s.ScreenModel.Id).ToList()));
            // A node whose parent is also selected leaves with that parent, so each subtree is
            // removed once; a node without a parent is never removed.
            selected.Where(n => n.Parent != null && !selected.Contains(n.Parent)).ForEach(_tree.RemoveNode);
            _host.NotifyOnVisualizationChanges(true);
        }
    }

    /// <summary>
    /// Copies screens, or groups, to the clipboard as project data.
    /// </summary>
    internal sealed class CopyNodeCommand : BaseCommand
    {
        /// <summary>
        /// Clipboard format names; PasteNodeCommand reads the data back by them as strings.
        /// </summary>
        internal const string ScreensFormat = "ElreVio.GraphicalScreensFormat";
        internal const string GroupsFormat = "ElreVio.GraphicalGroupsFormat";
        private readonly IPersistencyModelSerializer _serializer;

        public CopyNodeCommand(IPersistencyModelSerializer serializer) : base(Resources.Copy, Resources.DescriptionForCopy, null) => _serializer = serializer;

        public override bool CanExecute(ITreeNode node) => node is GroupNode || node is ScreenNode;

        /// <summary>
        /// A selection must be all screens or all groups, never mixed, so one format covers it.
        /// </summary>
        public override bool CanExecute(IEnumerable<ITreeNode> nodes)
            => nodes.Any() && (nodes.All(n => n is ScreenNode) || nodes.All(n => n is GroupNode));

        public override void Execute(ITreeNode node) => Execute(node.ToEnumerable());

        public override void Execute(IEnumerable<ITreeNode> nodes)
        {
            if (nodes.All(n => n is ScreenNode))
                Clipboard.SetData(ScreensFormat, _serializer.Serialize(nodes.Cast<ScreenNode>()));
            else
                Clipboard.SetData(GroupsFormat, _serializer.Serialize(nodes.Cast<GroupNode>()));
        }
    }

    /// <summary>
    /// Pastes copied screens into a group (or the group of a screen), copied groups into the visualization.
    /// </summary>
    internal sealed class PasteNodeCommand : BaseCommand
    {
        private readonly VisualizationTreeModel _tree;
        private readonly IHostProject _host;
        private readonly IPersistencyModelSerializer _serializer;

        public PasteNodeCommand(VisualizationTreeModel tree, IHostProject host, IPersistencyModelSerializer serializer) : base(Resources.Paste, Resources.DescriptionForPaste, null)
        {
            _tree = tree;
            _host = host;
            _serializer = serializer;
        }

        /// <summary>
        /// The root takes copied groups; any other node takes copied screens.
        /// </summary>
        public override bool CanExecute(ITreeNode node)
            => node is RootNode ? Clipboard.ContainsData(CopyNodeCommand.GroupsFormat) : Clipboard.ContainsData(CopyNodeCommand.ScreensFormat);

        public override void Execute(ITreeNode node)
        {
            if (node is RootNode)
            {
                // A list, since the groups are walked twice: once to add them, once for their
                // bindings.
                var groups = _serializer.DeserializeGroups((string)Clipboard.GetData(CopyNodeCommand.GroupsFormat)).ToList();
                groups.ForEach(g => _tree.AddNode(g, node));
                // The groups are read as a project is, with the host's events held back: their bindings are told now.
                groups.SelectMany(g => g.Screens).SelectMany(s => s.ScreenModel.InteractiveElements).OfType<ControlModel>().ForEach(c => c.SendReferences(true));
            }
            else
            {
                // A screen node pastes into its parent group; a node that is neither is refused
                // with ArgumentException.
                var group = node as GroupNode ?? node.Parent as GroupNode ?? throw new ArgumentException(Resources.WrongTreeNodeType);
                _serializer.DeserializeScreens((string)Clipboard.GetData(CopyNodeCommand.ScreensFormat)).ToList().ForEach(s => _tree.AddNode(s, group));
            }

            _host.NotifyOnVisualizationChanges(true);
        }
    }

    internal sealed class OpenEditorCommand : BaseCommand
    {
        public OpenEditorCommand() : base(Resources.OpenEditor, Resources.DescriptionForOpenEditor, null)
        {
        }

        public override bool CanExecute(ITreeNode node) => node is ScreenNode;

        /// <summary>
        /// The node's Editor must be an Editor, or the cast throws InvalidCastException.
        /// </summary>
        public override void Execute(ITreeNode node) => ((Editor)((ScreenNode)node).Editor).Open(node.Id);
    }

    internal sealed class OpenScreensTransitionsEditorCommand : BaseCommand
    {
        public OpenScreensTransitionsEditorCommand() : base(Resources.OpenTransitionsEditor, Resources.DescriptionForOpenTransitionsEditor, null)
        {
        }

        public override bool CanExecute(ITreeNode node) => node is ScreenNode;

        /// <summary>
        /// These four services must be registered in SimpleIoc.Default before the command runs.
        /// </summary>
        public override void Execute(ITreeNode node) => TransitionsEditor.EditTransitions(SimpleIoc.Default.GetInstance<IVariableSelector>(),
            SimpleIoc.Default.GetInstance<IVisualizationRoot>(), SimpleIoc.Default.GetInstance<ITransitionsRepository>(),
            SimpleIoc.Default.GetInstance<IScreensFullNameToIdMapService>(), (ScreenNode)node);
    }
}
