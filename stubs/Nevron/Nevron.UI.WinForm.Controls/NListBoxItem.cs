// Stand-in for Nevron's list item: an item of a list or combo box shown by its text.
namespace Nevron.UI.WinForm.Controls
{
    public class NListBoxItem
    {
        public NListBoxItem(object text)
        {
            Text = text;
        }

        public object Text { get; }

        public override string ToString() => Text?.ToString() ?? string.Empty;
    }
}
