// Stand-in for Nevron's list item: a text with a tag, shown by its text.
namespace Nevron.UI.WinForm.Controls
{
    public class NListBoxItem
    {
        public string Text { get; set; }

        public object Tag { get; set; }

        public override string ToString() => Text;

        public NListBoxItem()
        {
        }

        public NListBoxItem(object text)
        {
            Text = text?.ToString();
        }
    }
}
