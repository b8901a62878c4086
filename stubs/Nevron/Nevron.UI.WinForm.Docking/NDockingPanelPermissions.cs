// Stand-in for Nevron's permissions of a docking panel.
namespace Nevron.UI.WinForm.Docking
{
    public class NDockingPanelPermissions
    {
        public bool AllowDrag { get; set; } = true;

        public bool AllowFloat { get; set; } = true;
    }
}
