/*
 * Handles dragging a library item onto a screen drawing. On enter it pauses modified
 * notifications, saves the document's modified flag and builds a hover placeholder for the dragged
 * control. On each drag-over the document checks whether the placeholder may sit at the cursor,
 * and a refused position ends the move. On drop the dropped elements are shifted to the
 * placeholder's bounds and inserted into the active layer inside one grouped history transaction,
 * then notifications resume with a change signal. Leaving without a drop removes the placeholder,
 * resumes notifications and restores the saved flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.Diagram.Batches;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;
using Nevron.Dom;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.History;
using ElreVio.Visualization.History;

namespace ElreVio.Visualization
{
    internal sealed class DragDropToScreenTool : NDragDropTargetTool
    {
        #region Fields
        /// <summary>
        /// Maps each dragged element to the hover placeholder created for it. When it is empty no
        /// acceptable library element is being dragged, and drag-over refuses.
        /// </summary>
        private readonly Dictionary<BaseElement, BaseElement> hoveredElements = new();
        private readonly BaseHoverElementsBehavior behaviorHover = new SymbolsHoverBehavior();
        /// <summary>
        /// Modified flag captured on drag enter and written back on drag leave, so a drag that ends
        /// without a drop leaves the flag as it was.
        /// </summary>
        private bool savedModified;
        /// <summary>
        /// Caches the document's modified-notification service after the first lookup. The pause on
        /// enter is matched by a resume on drop or leave.
        /// </summary>
        private readonly ModifiedServiceProxy _proxyModifiedService = new();
        #endregion

        #region Methods
        public override Boolean ProcessDragEnter(DragEventArgs e)
        {
            // Only screen drawing documents accept drops. For any other document the drag is
            // refused before notifications are paused.
            if (Document is not ScreenDrawingDocument document)
                return false;

            _proxyModifiedService.GetService(Document).Pause();

            savedModified = document.IsModified;
            if (e.Data.GetDataPresent(NLibraryDataObject.FormatName) && e.Data.GetData(NLibraryDataObject.FormatName) is NLibraryDataObject libraryDataObject
                && libraryDataObject.Masters.Length > 0)
            {
                // Only the first child of the first master is used as the dragged element. If it
                // is not a control element, the drag is refused.
                if (libraryDataObject.Masters[0].GetChildAt(0) is not ControlElement element)
                    return false;

                hoveredElements[element] = behaviorHover.CreateHoverElement(document, element);
            }

            return base.ProcessDragEnter(e);
        }

        public override Boolean ProcessDragOver(DragEventArgs e)
        {
            if (hoveredElements.Count is 0)
                return false;

            if (hoveredElements.Count > 0)
            {
                // The global mouse position is converted to view client coordinates and then
                // through the inverse of the view's scene-to-world transform before the document
                // checks it.
                Point point = View.PointToClient(Control.MousePosition);
                // Null is passed where the move tool supplies per-element start offsets.
                if (!((ScreenDrawingDocument)Document).CheckDragDrop(View.SceneToWorld.InvertPoint(new NPointF(point)), hoveredElements, null))
                {
                    e.Effect = DragDropEffects.None;
                    // A refused position ends the move without committing, and the cleared effect
                    // shows that no drop is possible.
                    EndMove(false);
                    return false;
                }
            }

            return base.ProcessDragOver(e);
        }

        public override Boolean ProcessDragDrop(DragEventArgs e)
        {
            if (Document.GetServiceOfType(typeof(HistoryManager)) is HistoryManager historyManager)
                historyManager.StartTransaction(new GroupAction("Insert Element", Document));

            // The union of all placeholder bounds gives the drop rectangle, e.g. placeholders
            // (10,10,40,20) and (60,10,40,20) yield (10,10,90,20). It is empty when nothing is
            // hovered.
            NRectangleF bounds = hoveredElements.Select(item => item.Value.Bounds).Aggregate(NRectangleF.Empty, (current, bounds) => current.IsEmpty ? bounds : NRectangleF.Union(current, bounds));

            if (Document.DataObjectAdaptors.GetAdaptorForDataObject(e.Data).Adapt(e.Data) is NDrawingDataObject dataObject)
            {
                NNodeList list = new(dataObject.Elements);
                NBatchTranslate batchTranslate = new(null, list);
                var oldBounds = batchTranslate.Bounds;
                // The dropped elements are shifted by the gap between their own bounds origin and
                // the drop rectangle's origin, so their top-left lands where the placeholders
                // were. They are inserted and selected only if this translation succeeds.
                if (batchTranslate.Translate(bounds.X - oldBounds.X, bounds.Y - oldBounds.Y, true, false).Succeeded)
                {
                    dataObject.AddInComposite(Document, Document.ActiveLayer);
                    View.Selection.SingleSelect(list);
                }
            }
            // The drop is one undo step: its group ends here, later edits are steps of their own.
            ((ScreenDrawingDocument)Document).Commit();

            EndMove(false);
            Deactivate();
            RemoveHoverElements();
            View.Focus();
            // Notifications resume only after the placeholders are removed, and one signal then
            // reports the insertion.
            var modififServiceForDocument = _proxyModifiedService.GetService(Document);
            modififServiceForDocument.Resume();
            modififServiceForDocument.Signal();
            return true;
        }

        public override Boolean ProcessDragLeave(EventArgs e)
        {
            RemoveHoverElements();
            _proxyModifiedService.GetService(Document).Resume();
            // Restoring the saved flag undoes any modified state the placeholder set during the
            // drag.
            Document.IsModified = savedModified;
            return base.ProcessDragLeave(e);
        }

        private void RemoveHoverElements()
        {
            BaseHoverElementsBehavior.RemoveHoverElements((ScreenDrawingDocument)Document, hoveredElements.Values);
            hoveredElements.Clear();
        }
        #endregion
    }
}
