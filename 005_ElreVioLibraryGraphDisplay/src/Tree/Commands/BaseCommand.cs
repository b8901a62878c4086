using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Tree.Commands
{
    /// <summary>
    /// A command of the tree; unless it says otherwise, it runs on one selected node.
    /// </summary>
    internal abstract class BaseCommand : ITreeNodeCommand
    {
        protected BaseCommand(string title, string description, Image image)
        {
            Title = title;
            Description = description;
            Image = image;
        }

        public string Title { get; }

        public string Description { get; }

        /// <summary>
        /// New per instance, so two commands never share an Id.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        public Image Image { get; }

        public abstract bool CanExecute(ITreeNode node);

        /// <summary>
        /// Zero or several nodes: not executable unless a command overrides this.
        /// </summary>
        public virtual bool CanExecute(IEnumerable<ITreeNode> nodes) => nodes.Count() == 1 && CanExecute(nodes.Single());

        public abstract void Execute(ITreeNode node);

        /// <summary>
        /// Single throws InvalidOperationException unless exactly one node is given, so CanExecute
        /// must pass first.
        /// </summary>
        public virtual void Execute(IEnumerable<ITreeNode> nodes) => Execute(nodes.Single());
    }
}
