// Stand-in for the IDE SDK's message and notification service of the host; stubs/Host implements it.
using System.Drawing;
using System.Windows.Forms;

namespace Owen.ExternalInterfaces
{
    public interface IShowingMessage
    {
        DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image, IWin32Window owner = null, IHyperLinkProcessor hyperLinkProcessor = null);

        void ShowNotification(string title, string message, Image image);
    }
}
