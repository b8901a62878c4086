using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Persistency;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.Tree.Commands;
using ElreVio.LibraryGraphDisplay.Tree.Models;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.Tree
{
    /// <summary>
    /// The visualization: a root, its groups and their screens, the tree's commands, and the project data it
    /// is saved as and opened from. Nodes the commands add or remove are told to the host's tree.
    /// </summary>
    internal sealed class VisualizationTreeModel : IVisualizationRoot
    {
        private readonly IScreensNodesFactory _factory;
        private readonly IPersistencyModelSerializer _serializer;
        private readonly IHost _host;
        private readonly RootNode _root = new RootNode();

        public VisualizationTreeModel(IScreensNodesFactory factory, IPersistencyModelSerializer serializer, IHost host,
            IVariablesReferencesManager manager, IMessenger messenger)
        {
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            TreeCommandsRepository = new TreeCommandsRepository(this, host, serializer, messenger);
        }

        public IEnumerable<ITreeNode> TreeNodeDescriptions => _root.ToEnumerable();

        public ITreeCommandsRepository TreeCommandsRepository { get; }

        public IEnumerable<ITreeNodeCommand> ToolbarCommands => TreeCommandsRepository.AddGroupCommand.ToEnumerable();

        public IEnumerable<GroupNode> Groups => _root.Children.OfType<GroupNode>();

        public IEnumerable<IScreenTreeNodeModel> ScreenNodes => Groups.SelectMany(g => g.Screens).ToList();

        public IEnumerable<IGraphicScreen> Screens => ScreenNodes.Select(n => n.ScreenModel).ToList();

        public IEnumerable<ITreeNode> ScreenGroups => _root.Children;

        public ITheme GlobalStyle => SimpleIoc.Default.GetInstance<IReadOnlyThemeManager>().CurrentTheme;

        public ITreeNode GetNodeById(Guid id) => AllNodes(_root).FirstOrDefault(n => n.Id == id);

        public IScreenTreeNodeModel GetScreenWithControl(Guid controlId)
            => ScreenNodes.FirstOrDefault(n => n.ScreenModel.InteractiveElements.Any(c => c.Id == controlId));

        public IGraphicScreen GetScreenByFullName(string screenName) => ScreenNodes.FirstOrDefault(n => n.FullName == screenName)?.ScreenModel;

        public string GetScreenNameById(Guid id) => ScreenNodes.FirstOrDefault(n => n.ScreenModel.Id == id)?.FullName;

        public bool CanMoveNode(Guid movingNode, Guid parentNode)
        {
            var parent = GetNodeById(parentNode);
            return parent != null && GetNodeById(movingNode)?.CanMoveTo(parent, parent.Children.Count) == true;
        }

        /// <summary>
        /// Moves the node (renamed "title N" when a node of its new parent has its title).
        /// </summary>
        public void MoveNode(Guid movingNode, Guid parentNode, int position)
        {
            var node = GetNodeById(movingNode);
            var parent = GetNodeById(parentNode);
            node.MoveTo(parent, position);
            if (parent.Children.Any(c => c != node && c.Title == node.Title))
                node.Title = UniqueTitle(node.Title, parent);
            _host.NotifyOnVisualizationChanges();
        }

        /// <summary>
        /// A new visualization: one group with one screen.
        /// </summary>
        public void LoadDefaultTree()
        {
            _root.Children.Clear();
            var group = _factory.CreateGroup(Resources.Group + " 1");
            _root.AddChild(group);
            group.AddChild(_factory.CreateScreen(Resources.Screen + " 1"));
        }

        public IEnumerable<byte> Serialize() => Encoding.UTF8.GetBytes(_serializer.Serialize(Groups));

        public void Deserialize(byte[] data)
        {
            _root.Children.Clear();
            _serializer.DeserializeGroups(Encoding.UTF8.GetString(data)).ForEach(g => _root.AddChild(g));
        }

        public GroupNode AddGroup(ITreeNode root)
        {
            var group = _factory.CreateGroup(UniqueTitle(Resources.Group, root));
            AddNode(group, root);
            return group;
        }

        public ScreenNode AddScreen(GroupNode group)
        {
            var screen = _factory.CreateScreen(UniqueTitle(Resources.Screen, group));
            AddNode(screen, group);
            return screen;
        }

        /// <summary>
        /// Adds the node (renamed "title N" when a sibling has its title) and tells the host's tree.
        /// </summary>
        public void AddNode(ITreeNode node, ITreeNode parent)
        {
            if (parent.Children.Any(c => c.Title == node.Title))
                node.Title = UniqueTitle(node.Title, parent);
            parent.AddChild(node);
            ((IHostTreeManager)_host).AddChildToNode(node, parent.Id, TreeCommandsRepository);
        }

        public void RemoveNode(ITreeNode node)
        {
            var parent = node.Parent;
            parent.Children.Remove(node);
            ((IHostTreeManager)_host).RemoveChildFromNode(node, parent.Id);
        }

        private static string UniqueTitle(string title, ITreeNode parent)
        {
            var number = 1;
            while (parent.Children.Any(c => c.Title == $"{title} {number}"))
                number++;
            return $"{title} {number}";
        }

        private static IEnumerable<ITreeNode> AllNodes(ITreeNode node) => node.ToEnumerable().Concat(node.Children.SelectMany(AllNodes));
    }
}
