// Stand-in for Nevron's shadow of a control (not drawn here).
namespace Nevron.UI.WinForm.Controls
{
    public class NShadowInfo
    {
        public bool Draw { get; set; }
    }
}
