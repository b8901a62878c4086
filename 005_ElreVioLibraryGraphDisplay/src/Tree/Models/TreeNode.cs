using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.Tree.Models
{
    /// <summary>
    /// A node of the visualization's tree: the root, its groups and their screens. The node itself is what
    /// the host's property grid shows of it, with the reason a title was refused.
    /// </summary>
    public abstract class TreeNode : ITreeNode, IDataErrorInfo
    {
        private string _titleError;

        protected TreeNode(Guid id) => Id = id;

        [Browsable(false)]
        public Guid Id { get; }

        public abstract string Title { get; set; }

        [Browsable(false)]
        public string Description { get; set; }

        [Browsable(false)]
        public virtual string FullName => Title;

        [Browsable(false)]
        public ITreeNode Parent { get; private set; }

        [Browsable(false)]
        public IList<ITreeNode> Children { get; } = new List<ITreeNode>();

        [Browsable(false)]
        public Image Image => null;

        public void AddChild(ITreeNode child) => AddChild(child, Children.Count);

        public void AddChild(ITreeNode child, int position)
        {
            Children.Insert(Math.Min(Math.Max(position, 0), Children.Count), child);
            ((TreeNode)child).Parent = this;
        }

        public abstract bool CanMoveTo(ITreeNode newParent, int position);

        public void MoveTo(ITreeNode newParent, int position)
        {
            Parent?.Children.Remove(this);
            newParent.AddChild(this, position);
        }

        public override string ToString() => Title;

        public string this[string columnName] => columnName == nameof(Title) ? _titleError : null;

        [Browsable(false)]
        public string Error => null;

        /// <summary>
        /// A title a sibling already has is refused (a screen is found by its group's title and its own).
        /// </summary>
        protected bool IsTitleTaken(string title)
        {
            var taken = Parent?.Children.Any(c => c != this && c.Title == title) == true;
            _titleError = taken ? string.Format(Resources.ErrorTitleTaken, title) : null;
            return taken;
        }
    }
}
