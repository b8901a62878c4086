using System;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.Tree.Models
{
    /// <summary>
    /// The visualization: its children are the groups of screens.
    /// </summary>
    public sealed class RootNode : TreeNode
    {
        public RootNode() : base(Guid.NewGuid())
        {
        }

        public override string Title { get => Resources.VisualizationRoot; set { } }

        public override bool CanMoveTo(ITreeNode newParent, int position) => false;
    }
}
