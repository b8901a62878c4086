using System.Windows.Controls;

namespace ElreVio.LibraryGraphDisplay.Views
{
    public partial class ControlView : UserControl
    {
        public ControlView() => InitializeComponent();
    }
}
