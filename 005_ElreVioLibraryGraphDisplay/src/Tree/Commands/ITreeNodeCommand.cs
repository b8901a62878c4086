/*
 * Defines a tree node command with a title, description, image and Guid. Its availability check
 * and its execution each accept either one node or many.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Tree.Commands
{
    public interface ITreeNodeCommand
    {
        string Title { get; }
        string Description { get; }
        Guid Id { get; }
        Image Image { get; }
        bool CanExecute(ITreeNode node);
        bool CanExecute(IEnumerable<ITreeNode> nodes);
        void Execute(ITreeNode node);
        void Execute(IEnumerable<ITreeNode> nodes);
    }
}
