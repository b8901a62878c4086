// Stand-in for Nevron's mouse information of a view's controller: where the mouse is in the scene.
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    public class NMouseInfo
    {
        public NPointF ScenePoint { get; set; }
    }
}
