// Stand-in for Nevron's skin manager: the current skin is the system's colours.
namespace Nevron.UI.WinForm.Controls
{
    public class NSkinManager
    {
        public static NSkinManager Instance { get; } = new NSkinManager();

        public NSkin Skin { get; } = new NSkin();
    }
}
