/*
 * Describes a tree command for display by text, description and image, and decides its enabled
 * state from the given nodes.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ElreVio.Visualization.Domain
{
    public interface ICommandDescription
    {
        string Text { get; }

        string Description { get; }

        Image Image { get; }

        ITreeNodeCommand Command { get; }

        bool GetEnabledStateByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes);
    }
}
