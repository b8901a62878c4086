// Stand-in for the item collection of Nevron's combo box, which takes any sequence of items at once,
// adding each item as the sequence yields it.
using System.Collections;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public static class ComboBoxItemsExtensions
    {
        public static void AddRange(this ComboBox.ObjectCollection items, IEnumerable values)
        {
            foreach (var value in values)
            {
                items.Add(value);
            }
        }
    }
}
