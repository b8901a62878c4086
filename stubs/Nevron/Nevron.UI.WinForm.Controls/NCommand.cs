// Stand-in for Nevron's command (a menu or toolbar item): its properties and its click, which the menu or
// toolbar that shows it raises through PerformClick.
namespace Nevron.UI.WinForm.Controls
{
    public class NCommand
    {
        public NCommand()
            : this(new NCommandProperties())
        {
        }

        public NCommand(NCommandProperties properties)
        {
            Properties = properties;
        }

        public NCommandProperties Properties { get; }

        public event CommandEventHandler Click;

        public void PerformClick() => Click?.Invoke(this, new CommandEventArgs(this));

        private readonly System.Collections.Generic.List<System.Windows.Forms.ToolStripItem> _items = new System.Collections.Generic.List<System.Windows.Forms.ToolStripItem>();
        private bool _enabled = true;

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                _items.ForEach(item => item.Enabled = value);
            }
        }

        /// <summary>An item of its own for each toolbar or menu that shows it, raising Click and following Enabled.</summary>
        internal System.Windows.Forms.ToolStripItem CreateItem()
        {
            var item = new System.Windows.Forms.ToolStripButton(Properties.Text, Properties.ImageInfo.Image, (sender, args) => PerformClick())
            {
                Enabled = _enabled,
                DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText
            };
            _items.Add(item);
            return item;
        }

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

        public void UpdateUIState() => QueryUIState?.Invoke(this, System.EventArgs.Empty);
    }
}
