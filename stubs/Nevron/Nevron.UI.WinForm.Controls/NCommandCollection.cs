// Stand-in for Nevron's command collection: each command added shows as an item of the owning tool strip or menu.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NCommandCollection : IEnumerable<NCommand>
    {
        private readonly List<NCommand> _commands = new List<NCommand>();
        private readonly ToolStripItemCollection _items;

        public NCommandCollection(ToolStripItemCollection items)
        {
            _items = items;
        }

        public void AddRange(NCommand[] commands)
        {
            foreach (var command in commands)
            {
                _commands.Add(command);
                _items.Add(command.CreateItem());
            }
        }

        public IEnumerator<NCommand> GetEnumerator() => _commands.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
