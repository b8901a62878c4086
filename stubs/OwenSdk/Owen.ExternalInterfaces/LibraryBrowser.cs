// Stand-in for the IDE SDK's component library browser: tabs of library documents whose masters are dragged
// into an editor; the host shows it.
using System;
using System.Collections.Generic;
using System.Drawing;
using Nevron.Diagram;

namespace Owen.ExternalInterfaces
{
    public class LibraryBrowser
    {
        public List<LibraryTab> Tabs { get; } = new List<LibraryTab>();

        public event EventHandler TabsChanged;

        public void AddTab(LibraryTab tab)
        {
            Tabs.RemoveAll(existing => existing.Title == tab.Title);
            Tabs.Add(tab);
            TabsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
