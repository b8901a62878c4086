/*
 * Looks up an open Nevron document tab, either by the tree node it shows or by its document id.
 */
using Nevron.UI.WinForm.Controls;
using System;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2
{
    public interface IFindDocumentTabService
    {
        NUIDocument FindByTreeNode(Guid treeNodeUniqueId);

        NUIDocument FindByDocumentId(Guid documentUniqueId);
    }
}
