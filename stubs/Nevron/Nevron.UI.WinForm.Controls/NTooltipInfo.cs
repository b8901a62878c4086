// Stand-in for Nevron's tooltip settings: the text is shown as the control's tooltip.
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTooltipInfo
    {
        private readonly Control _owner;
        private ToolTip _toolTip;
        private string _contentText;

        public NTooltipInfo(Control owner)
        {
            _owner = owner;
        }

        public string ContentText
        {
            get { return _contentText; }
            set
            {
                _contentText = value;
                (_toolTip ?? (_toolTip = new ToolTip())).SetToolTip(_owner, value);
            }
        }

        private string _captionText;

        private string _footerText;

        /// <summary>The caption, shown as the tooltip's first line (its marks dropped).</summary>
        public string CaptionText
        {
            get { return _captionText; }
            set
            {
                _captionText = value;
                ShowComposed();
            }
        }

        /// <summary>
        /// Kept but never shown in this stub, unlike Nevron's tooltip, which shows the caption
        /// image.
        /// </summary>
        public Image CaptionImage { get; set; }

        public string FooterText
        {
            get { return _footerText; }
            set
            {
                _footerText = value;
                ShowComposed();
            }
        }

        public int VisibleDuration { get; set; }

        public int InitialDelay { get; set; }

        private void ShowComposed()
        {
            var text = System.Text.RegularExpressions.Regex.Replace((_captionText + "<br/>" + _contentText + _footerText).Replace("<br/>", "\n"), "<[^>]*>", string.Empty);
            (_toolTip ?? (_toolTip = new ToolTip())).SetToolTip(_owner, text.Trim());
        }
    }
}
