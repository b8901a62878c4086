// Stand-in for Nevron's appearance of selected elements in a view.
using System.Drawing;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    public class NInteractiveAppearance
    {
        public NFillStyle SelectedTextFillStyle { get; set; } = new NColorFillStyle(Color.Blue);

        public NStrokeStyle SelectedStrokeStyle { get; set; } = new NStrokeStyle(1, Color.Blue);
    }
}
