// Stand-in for Nevron's view tool: it gets the view's mouse and drag-and-drop while enabled; a tool that takes
// a mouse press keeps the mouse until the button is released.
using System.Windows.Forms;

namespace Nevron.Diagram.WinForm
{
    public abstract class NTool
    {
        public virtual string Name { get; set; }

        public bool Enabled { get; set; } = true;

        public NView View { get; internal set; }

        public NDrawingDocument Document => (View as NDrawingView)?.Document;

        public NController Controller => View.Controller;

        public bool IsActive { get; private set; }

        public virtual void Activate() => IsActive = true;

        public virtual void Deactivate() => IsActive = false;

        /// <summary>A mouse press; true when the tool takes it (and the mouse until released).</summary>
        protected internal virtual bool OnMouseDown(MouseEventArgs e) => false;

        protected internal virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        protected internal virtual void OnMouseUp(MouseEventArgs e)
        {
        }
    }
}
