// Stand-in for Nevron's shadow and stroke settings: whether they are drawn.
namespace Nevron.UI.WinForm.Controls
{
    public class NDrawInfo
    {
        public bool Draw { get; set; }
    }
}
