// Stand-in for the IDE SDK's collection of a module's commands registered with the command manager.
using System.Collections.Generic;
using Nevron.UI.WinForm.Controls;

namespace Owen.ExternalInterfaces
{
    public class CommandCollection : List<NCommand>
    {
        public CommandCollection(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; }
    }
}
