// Stand-in for Nevron's item collection of a combo box, which takes a sequence of list items.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public static class NListBoxItemExtensions
    {
        public static void AddRange(this ComboBox.ObjectCollection items, IEnumerable<NListBoxItem> range)
        {
            items.AddRange(range.Cast<object>().ToArray());
        }
    }
}
