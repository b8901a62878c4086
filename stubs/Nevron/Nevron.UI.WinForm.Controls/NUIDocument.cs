// Stand-in for Nevron's document tab of the host window: the control it shows, its text and whether it is
// the active one.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NUIDocument
    {
        public NUIDocument(string text, Control client)
        {
            Text = text;
            Client = client;
        }

        public string Text { get; set; }

        public Control Client { get; }
    }
}
