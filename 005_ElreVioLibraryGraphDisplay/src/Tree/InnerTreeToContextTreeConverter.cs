/*
 * Turns a VisualizationTreeModel into a TreeDescription by mapping the node list recursively into
 * NodeDescription objects and the toolbar commands into CommandDescription objects. Each node's
 * command list and default command depend on its runtime type, and the command instances come from
 * the tree's commands repository. The node and command sequences are built with LINQ Select and
 * stay lazy, so the conversion runs each time a result is enumerated.
 */
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Tree.Commands;
using ElreVio.LibraryGraphDisplay.Tree.Models;
using VisualizationContext.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using Abstractions = ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Tree
{
    internal static class InnerTreeToContextTreeConverter
    {
        public static TreeDescription Convert(VisualizationTreeModel tree)
        {
            return new TreeDescription(
                ConvertNodes(tree.TreeNodeDescriptions, tree.TreeCommandsRepository),
                ConvertCommands(tree.ToolbarCommands));
        }

        private static IEnumerable<NodeDescription> ConvertNodes(IEnumerable<ITreeNode> treeNodeDescriptions, ITreeCommandsRepository commandsRepo)
        {
            // The returned sequence is deferred, so every enumeration converts the nodes again and
            // yields new NodeDescription instances.
            return treeNodeDescriptions.Select(n => ConvertNode(n, commandsRepo));
        }

        public static NodeDescription ConvertNode(ITreeNode node, ITreeCommandsRepository commandsRepo)
        {
            // A node without a parent gets Guid.Empty as parentId, and a null Children stays null
            // instead of becoming an empty sequence. Children are converted by recursing with the
            // same repository, and the original node is kept as inner.
            return new NodeDescription(
                            id: node.Id,
                            title: node.Title,
                            image: node.Image,
                            description: node.Description,
                            parentId: node.Parent?.Id ?? Guid.Empty,
                            children: node.Children?.Select(c => ConvertNode(c, commandsRepo)),
                            commands: ConvertCommands(SelectCommandsForNode(node, commandsRepo)),
                            defaultCommandId: SelectDefaultComand(node, commandsRepo),
                            inner: node);
        }

        private static IEnumerable<CommandDescription> ConvertCommands(IEnumerable<ITreeNodeCommand> commands)
        {
            return commands.Select(c => new CommandDescription(c.Title, c.Description, c.Image, c.Id));
        }

        private static IList<ITreeNodeCommand> SelectCommandsForNode(ITreeNode node, ITreeCommandsRepository commandsRepo)
        {
            // The arms are tested top to bottom and the first type match wins. Any node type not
            // listed gets an empty list, and each call builds a fresh list.
            return node switch
            {
                GroupNode _ => new List<ITreeNodeCommand> { commandsRepo.AddScreenCommand, commandsRepo.CopyNodeCommand, commandsRepo.PasteNodeCommand, commandsRepo.DeleteNodeCommand },
                Abstractions.IScreenTreeNodeModel _ => new List<ITreeNodeCommand> { commandsRepo.OpenEditorCommand, commandsRepo.OpenScreensTransitionsEditorCommand, commandsRepo.CopyNodeCommand, commandsRepo.PasteNodeCommand, commandsRepo.DeleteNodeCommand },
                RootNode _ => new List<ITreeNodeCommand> { commandsRepo.PasteNodeCommand },
                _ => new List<ITreeNodeCommand>(),
            };
        }

        private static Guid SelectDefaultComand(ITreeNode node, ITreeCommandsRepository commandsRepo)
        {
            // Only screen nodes get a default command, which is the Id of the editor-opening
            // command. Every other node gets Guid.Empty.
            return node switch
            {
                Abstractions.IScreenTreeNodeModel _ => commandsRepo.OpenEditorCommand.Id,
                _ => Guid.Empty,
            };
        }
    }
}
