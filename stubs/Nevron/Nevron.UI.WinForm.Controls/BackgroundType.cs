// Stand-in for Nevron's toolbar backgrounds.
namespace Nevron.UI.WinForm.Controls
{
    public enum BackgroundType
    {
        None,
        ForcedFade
    }
}
