// Stand-in for Nevron's codes of light item notifications.
namespace Nevron.UI.WinForm.Controls
{
    public enum LightUINotifyCode
    {
        None,
        SelectionChanged,
        NodeDoubleClicked,
        TreeNodeExpanded,
        TreeNodeCollapsed,
        ItemDrag
    }
}
