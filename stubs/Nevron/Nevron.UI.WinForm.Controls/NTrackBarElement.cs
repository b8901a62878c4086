// Stand-in for the element of Nevron's track bar: value, range, ticks and change event of the track bar.
using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTrackBarElement
    {
        private readonly TrackBar _trackBar;

        public NTrackBarElement(TrackBar trackBar)
        {
            _trackBar = trackBar;
        }

        public int Value
        {
            get { return _trackBar.Value; }
            set { _trackBar.Value = value; }
        }

        public int Maximum
        {
            get { return _trackBar.Maximum; }
            set { _trackBar.Maximum = value; }
        }

        public Nevron.UI.NTickInfo TickInfo
        {
            set
            {
                _trackBar.LargeChange = value.LargeChange;
                _trackBar.SmallChange = value.SmallChange;
                _trackBar.TickStyle = value.Style;
            }
        }

        public event EventHandler ValueChanged
        {
            add { _trackBar.ValueChanged += value; }
            remove { _trackBar.ValueChanged -= value; }
        }
    }
}
