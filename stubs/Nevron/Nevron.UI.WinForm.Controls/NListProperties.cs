// Stand-in for the look of the drop-down list of a Nevron combo box; kept, not drawn.
namespace Nevron.UI.WinForm.Controls
{
    public class NListProperties
    {
        public bool ColumnOnLeft { get; set; }
    }
}
