/*
 * Declares an editor tied to one tree node by id, with a readable and writable scale.
 */
using System;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2
{
    public interface IEditorController
    {
        Guid TreeNodeUniqueId { get; }

        float ScaleValue { get; set; }
    }
}
