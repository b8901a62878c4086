// Stand-in for the drop-down list settings of Nevron's combo box.
namespace Nevron.UI.WinForm.Controls
{
    public class NListProperties
    {
        public bool ColumnOnLeft { get; set; }
    }
}
