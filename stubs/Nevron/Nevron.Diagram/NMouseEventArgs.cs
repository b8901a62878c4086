// Stand-in for Nevron's mouse event of an element in a view.
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    public class NMouseEventArgs : NViewEventArgs
    {
        public NMouseEventArgs(object view, MouseButtons button, NPointF scenePoint) : base(view)
        {
            Button = button;
            ScenePoint = scenePoint;
        }

        public MouseButtons Button { get; }

        public NPointF ScenePoint { get; }

        public bool Handled { get; set; }
    }
}
