// Stand-in for Nevron's tick settings of a track bar.
using System.Windows.Forms;

namespace Nevron.UI
{
    public class NTickInfo
    {
        public NTickInfo(int largeChange, int smallChange, TickStyle style)
        {
            LargeChange = largeChange;
            SmallChange = smallChange;
            Style = style;
        }

        public int LargeChange { get; }

        public int SmallChange { get; }

        public TickStyle Style { get; }
    }
}
