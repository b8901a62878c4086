/*
 * Offers an "add group" action only on the tree's root node: it hands that root to a
 * caller-supplied group-creation callback, then notifies the host project that the visualization
 * changed.
 */
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.Tree.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.LibraryGraphDisplay.Tree.Commands
{
    internal class AddGroupCommand : BaseCommand
    {
        private readonly IHostProject _host;
        /// <summary>
        /// The callback does the actual group creation; this command only validates the node and
        /// passes the root along.
        /// </summary>
        private readonly Action<ITreeNode> _createGroup;
        public AddGroupCommand(IHostProject host, Action<ITreeNode> createGroup)
            : base(Resources.AddGroup, Resources.DescriptionForAddGroup, Resources.GroupAdd_16)
        {
            _host = host;
            _createGroup = createGroup;
        }

        public override bool CanExecute(ITreeNode node)
        {
            return node is RootNode;
        }

        public override bool CanExecute(IEnumerable<ITreeNode> nodes)
        {
            // An empty selection or several nodes, even several roots, yields false.
            return nodes.Count() == 1 && nodes.Single() is RootNode;
        }

        public override void Execute(ITreeNode node)
        {
            var root = node as RootNode;
            if (root == null)
            {
                throw new ArgumentException(Resources.WrongTreeNodeType);
            }

            _createGroup(root);
            // Runs after the callback, so the host is notified only once the group exists.
            _host.NotifyOnVisualizationChanges(true);
        }

        public override void Execute(IEnumerable<ITreeNode> nodes)
        {
            // Single() throws InvalidOperationException for an empty or multi-node selection
            // before the type check runs.
            var root = nodes.Single() as RootNode;
            if (root == null)
            {
                throw new ArgumentException(Resources.WrongTreeNodeType);
            }

            _createGroup(root);
            _host.NotifyOnVisualizationChanges(true);
        }
    }
}
