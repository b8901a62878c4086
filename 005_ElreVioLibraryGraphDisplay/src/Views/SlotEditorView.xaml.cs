using System.Windows.Controls;

namespace ElreVio.LibraryGraphDisplay.Views
{
    public partial class SlotEditorView : UserControl
    {
        public SlotEditorView() => InitializeComponent();
    }
}
