// Stand-in for Nevron's view of a document: a scrollable control with a selection, a controller of tools, its
// own event sink and the mapping of its scene (the document's coordinates) to the device.
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    public class NView : UserControl
    {
        /// <summary>The margin around the scene.</summary>
        protected const int Margin = 10;

        public NView()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = System.Drawing.Color.WhiteSmoke;
        }

        public NSelection Selection { get; } = new NSelection();

        public NController Controller { get; } = new NController();

        public NDocumentEventSinkService EventSinkService { get; } = new NDocumentEventSinkService();

        public NInteractiveAppearance InteractiveAppearance { get; } = new NInteractiveAppearance();

        /// <summary>The scene's point shown at the top left, within the margin.</summary>
        protected virtual NPointF Origin => NPointF.Empty;

        public NMatrix2DF SceneToDevice => new NMatrix2DF(1, AutoScrollPosition.X + Margin - Origin.X, AutoScrollPosition.Y + Margin - Origin.Y);

        /// <summary>The scene's mapping to the view's client area (InvertPoint maps a client point to the scene).</summary>
        public NMatrix2DF SceneToWorld => SceneToDevice;

        /// <summary>Whether the nodes can be copied (some are).</summary>
        public bool CanCopy(Nevron.Dom.NNodeList nodes) => nodes.Count > 0;
    }
}
