// Stand-in for Nevron's list item: a text shown in a list and the value it stands for.
namespace Nevron.UI.WinForm.Controls
{
    public class NListBoxItem
    {
        public object Tag { get; set; }

        public string Text { get; set; }

        public override string ToString() => Text;
    }
}
