// Stand-in for the item collection of Nevron's combo box, which takes any sequence of items at once.
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public static class ComboBoxItemsExtensions
    {
        public static void AddRange(this ComboBox.ObjectCollection items, IEnumerable values)
        {
            items.AddRange(values.Cast<object>().ToArray());
        }
    }
}
