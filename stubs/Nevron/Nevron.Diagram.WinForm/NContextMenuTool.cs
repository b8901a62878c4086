// Stand-in for Nevron's context menu tool: a right click on the view determines the element under the mouse
// (selecting it) and shows the context menu.
using System.Linq;
using System.Windows.Forms;
using Nevron.Dom;

namespace Nevron.Diagram.WinForm
{
    public class NContextMenuTool : NTool
    {
        private INElement _element;

        protected internal override bool OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return false;
            }
            _element = ((NDrawingView)View).HitTest(Controller.MouseInfo.ScenePoint);
            if (_element != null && !View.Selection.Nodes.Contains((NDiagramElement)_element))
            {
                View.Selection.SingleSelect(_element);
            }
            ShowContextMenu();
            return true;
        }

        protected virtual INElement DetermineContextMenuElement(INElement element) => element;

        protected virtual void ShowContextMenu()
        {
            DetermineContextMenuElement(_element);
        }
    }
}
