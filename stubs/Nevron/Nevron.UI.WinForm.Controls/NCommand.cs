// Stand-in for Nevron's command (a menu or toolbar item): its properties and its click; each toolbar or
// menu that shows it gets an item of its own, with its tooltip, which raises Click and follows Enabled.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NCommand
    {
        private readonly List<ToolStripItem> _items = new List<ToolStripItem>();
        private bool _enabled = true;

        public NCommand() : this(new NCommandProperties())
        {
        }

        public NCommand(NCommandProperties properties)
        {
            Properties = properties;
        }

        public NCommandProperties Properties { get; }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                _items.ForEach(item => item.Enabled = value);
            }
        }

        public event CommandEventHandler Click;

        internal ToolStripItem CreateItem()
        {
            var item = new ToolStripButton(Properties.Text, Properties.ImageInfo.Image, (sender, args) => Click?.Invoke(this, new CommandEventArgs(this)))
            {
                Enabled = _enabled,
                ToolTipText = Properties.TooltipText,
                DisplayStyle = ToolStripItemDisplayStyle.ImageAndText
            };
            _items.Add(item);
            return item;
        }

        public void PerformClick() => Click?.Invoke(this, new CommandEventArgs(this));

        private bool _checked;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                _items.ForEach(item => { if (item is System.Windows.Forms.ToolStripButton button) button.Checked = value; });
            }
        }

        /// <summary>Raised when whoever shows the command asks for its state (before showing it).</summary>
        public event System.EventHandler QueryUIState;
    }
}
