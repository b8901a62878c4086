/*
 * Lets the host apply tree edits: adding a node under a parent Guid with a command repository,
 * removing a child, and moving a node to a position.
 */
using ElreVio.LibraryGraphDisplay.Tree.Commands;
using System;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Tree
{
    public interface IHostTreeManager
    {
        void AddChildToNode(ITreeNode nodeToAdd, Guid parentNode, ITreeCommandsRepository repo);
        void RemoveChildFromNode(ITreeNode childNode, Guid parentNode);
        void MoveNode(ITreeNode nodeToMove, Guid targetParent, int position);
    }
}
