// Stand-in for Nevron's light item notification data.
namespace Nevron.UI.WinForm.Controls
{
    public enum ELightUINotifyData
    {
        SelectionChanged
    }
}
