using System.Windows;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings
{
    public partial class DynamicStringsEditorView : Window
    {
        public DynamicStringsEditorView() => InitializeComponent();

        /// <summary>
        /// Setting DialogResult closes the window, and ShowDialog then returns true.
        /// </summary>
        private void OnOk(object sender, RoutedEventArgs e) => DialogResult = true;
    }
}
