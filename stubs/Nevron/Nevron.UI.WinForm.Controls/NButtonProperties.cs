// Stand-in for the look of a Nevron button (the box of a check box); kept, not drawn.
namespace Nevron.UI.WinForm.Controls
{
    public class NButtonProperties
    {
        public int BorderOffset { get; set; }
    }
}
