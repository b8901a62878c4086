// Stand-in for Nevron's visibility settings of a view's marks (guidelines, ports; not drawn here).
namespace Nevron.Diagram.WinForm
{
    public class NGlobalVisibility
    {
        public bool ShowGuidelines { get; set; }

        public bool ShowPorts { get; set; }
    }
}
