// Stand-in for the IDE SDK's panel of a document tab: the main view it holds.
using System.Windows.Forms;

namespace Owen.ExternalInterfaces
{
    public interface IViewPanel
    {
        Control GetMainView();
    }
}
