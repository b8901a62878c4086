/*
 * Builds the hover element for a control: a hidden copy made by the control and inserted at index
 * 0 of the document's active layer. The insertion runs with undo history paused, and the
 * document's inserted-event handling is detached for that one step.
 */
using Nevron.Diagram;
using System;
using System.Windows.Forms;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Поведение объектов, показываемых при наведении мыши, отображающее
    /// коллекцию знакомест.
    /// </summary>
    internal sealed class SymbolsHoverBehavior: BaseHoverElementsBehavior
    {
        #region BaseHoverElementsBehavior members
        internal override BaseElement CreateHoverElement(ScreenDrawingDocument doc, ControlElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (doc == null)
                throw new ArgumentNullException("doc");

            ControlElement shape = element.CreateHoveringElement();
            shape.Visible = false;
            // The inserted-event handling is detached around InsertChild and then reattached. If
            // the layer refuses the child, the hidden shape is still returned without being
            // inserted.
            doc.HistoryService.Pause(
                new MethodInvoker(
                    delegate
                    {
                        doc.DetachFromInsertedEvent();
                        if (doc.ActiveLayer.CanInsertChild(0, shape))
                        {
                            doc.ActiveLayer.InsertChild(0, shape);
                        }
                        doc.AttachToInsertedEvent();
                    }));
            return shape;
        } 
        #endregion
    }
}
