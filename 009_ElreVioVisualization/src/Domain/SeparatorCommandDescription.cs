using System.Collections.Generic;
using System.Drawing;

namespace ElreVio.Visualization.Domain
{
    /// <summary>The separator between groups of a menu's commands.</summary>
    internal sealed class SeparatorCommandDescription : ICommandDescription
    {
        public static readonly SeparatorCommandDescription Instance = new SeparatorCommandDescription();

        public string Text => null;

        public string Description => null;

        public Image Image => null;

        public ITreeNodeCommand Command => null;

        public bool GetEnabledStateByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes) => false;
    }
}
