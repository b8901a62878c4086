// Stand-in for Nevron's skin manager: the one skin in use, whose palette has the system colours.
namespace Nevron.UI.WinForm.Controls
{
    public sealed class NSkinManager
    {
        public static NSkinManager Instance { get; } = new NSkinManager();

        public NSkin Skin { get; } = new NSkin();
    }
}
