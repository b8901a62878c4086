/*
 * Moves one item to a position under a new parent. MoveModelTo moves it in the description model
 * and MoveNodeTo moves it in the Nevron tree. Both shift the insert index down by one when the
 * item moves forward under the same parent, because removing it first moves the later items left.
 * Callers pass the same original index to each method; since an int is passed by value, each
 * method makes its own adjustment.
 */
using System;
using ElreVio.Visualization.Domain;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization.ApplicationLayer;

sealed class MoveTreeNodeService
{
    internal void MoveModelTo(
        ITreeNodeDescription model, 
        ITreeNodeDescription fromParent, 
        ITreeNodeDescription toParent, 
        int insertingPosition)
    {
        if (model is null)
            throw new ArgumentNullException(nameof(model)); 
        if (fromParent is null)
            throw new ArgumentNullException(nameof(fromParent));
        if (toParent is null)
            throw new ArgumentNullException(nameof(toParent));

        var fromChildren = fromParent.Children;
        // The model must already be a child of fromParent; if it is not, the move throws and
        // nothing changes.
        var modelIndex = fromChildren.IndexOf(model);
        if (modelIndex < 0)
        {
            throw new InvalidOperationException();
        }

        // выполнить перемещение объекта
        fromChildren.RaiseListChangedEvents = false;
        var removed = fromChildren.Remove(model);
        // Example: under one parent, model at index 1 dropped at position 3; after removal the old
        // index 3 is 2, so the model is inserted at 2.
        if (removed && fromParent == toParent && modelIndex < insertingPosition)
        {
            insertingPosition--;
        }
        fromChildren.RaiseListChangedEvents = true;


        var toChildren = toParent.Children;
        toChildren.RaiseListChangedEvents = false;
        toChildren.Insert(insertingPosition, model);
        toChildren.RaiseListChangedEvents = true;
    }

    internal void MoveNodeTo(
        NTreeNode node, 
        NTreeNode toParent,
        int insertingPosition)
    {
        // The index is read before Remove, while the node still sits at its original position.
        if (node.Parent == toParent && toParent.Nodes.IndexOf(node) < insertingPosition)
        {
            insertingPosition--;
        }
        ((NTreeNodeCollection)node.OwnerCollection).Remove(node);
        toParent.Nodes.Insert(insertingPosition, node);
    }
}
