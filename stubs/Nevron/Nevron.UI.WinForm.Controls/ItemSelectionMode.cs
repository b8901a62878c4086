// Stand-in for Nevron's selection modes of a tree.
namespace Nevron.UI.WinForm.Controls
{
    public enum ItemSelectionMode
    {
        Single,
        Multiple
    }
}
