// Stand-in for the IDE's message box: shows a module's message in a plain message box (the IDE's renders
// the markup: here its line breaks are kept and the bold marks dropped) and keeps each text in Log.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Host
{
    public sealed class Messages
    {
        private readonly Func<string, MessageBoxButtons, IWin32Window, DialogResult> _show;

        public Messages() : this((text, buttons, owner) => MessageBox.Show(owner, text, Application.ProductName, buttons))
        {
        }

        /// <param name="show">Shows the text and returns the user's answer.</param>
        public Messages(Func<string, MessageBoxButtons, IWin32Window, DialogResult> show)
        {
            _show = show;
        }

        public List<string> Log { get; } = new List<string>();

        public DialogResult Show(string text, MessageBoxButtons buttons, IWin32Window owner = null)
        {
            text = Regex.Replace(text.Replace("<br/>", Environment.NewLine), "<[^>]*>", string.Empty);
            Log.Add(text);
            return _show(text, buttons, owner);
        }
    }
}
