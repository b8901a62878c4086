// Stand-in for Nevron's border stroke of a control (not drawn here).
namespace Nevron.UI.WinForm.Controls
{
    public class NStrokeInfo
    {
        public bool Draw { get; set; }
    }
}
