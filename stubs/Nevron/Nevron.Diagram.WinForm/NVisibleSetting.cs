// Stand-in for Nevron's shown-or-hidden setting of a view's grid and rulers (not drawn here).
namespace Nevron.Diagram.WinForm
{
    public class NVisibleSetting
    {
        public bool Visible { get; set; }
    }
}
