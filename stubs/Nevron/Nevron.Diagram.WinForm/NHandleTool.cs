// Stand-in for Nevron's handle tool: a press at the bottom-right corner of a selected shape that may be resized
// activates it; dragging sets the shape's bounds (the document's event sink may change them), release deactivates.
using System;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    public class NHandleTool : NTool
    {
        private const float HandleSize = 8;

        public NHandle DraggedHandle { get; private set; }

        protected internal override bool OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return false;
            }
            var point = Controller.MouseInfo.ScenePoint;
            var target = View.Selection.Nodes.OfType<NModel>().FirstOrDefault(node =>
                !node.Protection.Protects(AbilitiesMask.ResizeX)
                && Math.Abs(node.Bounds.Right - point.X) <= HandleSize && Math.Abs(node.Bounds.Bottom - point.Y) <= HandleSize);
            if (target == null)
            {
                return false;
            }
            DraggedHandle = new NHandle(target);
            Activate();
            return true;
        }

        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            var bounds = DraggedHandle.Target.Bounds;
            var point = Controller.MouseInfo.ScenePoint;
            DraggedHandle.Target.Bounds = new NRectangleF(bounds.X, bounds.Y, Math.Max(1, point.X - bounds.X), Math.Max(1, point.Y - bounds.Y));
            View.Refresh();
        }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            Deactivate();
            View.Refresh();
        }
    }
}
