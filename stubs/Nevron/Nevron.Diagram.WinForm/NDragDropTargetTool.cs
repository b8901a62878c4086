// Stand-in for Nevron's drag-and-drop target tool: dropped library masters (or drawing data) are added to the
// view's document.
using System;
using System.Windows.Forms;

namespace Nevron.Diagram.WinForm
{
    public class NDragDropTargetTool : NTool
    {
        public virtual bool ProcessDragEnter(DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
            return true;
        }

        public virtual bool ProcessDragOver(DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
            return true;
        }

        public virtual bool ProcessDragDrop(DragEventArgs e)
        {
            if (Document.DataObjectAdaptors.GetAdaptorForDataObject(e.Data).Adapt(e.Data) is NDrawingDataObject data)
            {
                data.AddInComposite(Document, Document.ActiveLayer);
            }
            return true;
        }

        public virtual bool ProcessDragLeave(EventArgs e) => true;

        protected void EndMove(bool commit)
        {
        }
    }
}
