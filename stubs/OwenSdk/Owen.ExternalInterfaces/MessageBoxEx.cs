// Stand-in for the IDE SDK's message box: the IDE shows it in its own message window, which the host sets as
// Presenter (a Windows Forms message box until it does).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Owen.ExternalInterfaces
{
    public static class MessageBoxEx
    {
        public static Func<string, string, MessageBoxButtons, IWin32Window, DialogResult> Presenter { get; set; }
            = (text, caption, buttons, owner) => MessageBox.Show(owner, text, caption, buttons);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, Image image, IWin32Window owner)
        {
            return Presenter(text, caption, buttons, owner);
        }
    }
}
