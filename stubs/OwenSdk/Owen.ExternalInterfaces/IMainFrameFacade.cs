// Stand-in for the IDE SDK's main window as a module sees it: it docks a module's panels; stubs/Host implements it.
using System.Windows.Forms;

namespace Owen.ExternalInterfaces
{
    public interface IMainFrameFacade
    {
        void AddDockPanel(Control panel, DockStyle dockStyle);

        void UnregisterDockPanel(Control panel);
    }
}
