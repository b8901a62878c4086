using System.Windows;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions
{
    public partial class ButtonActionsEditorView : Window
    {
        public ButtonActionsEditorView() => InitializeComponent();

        /// <summary>
        /// Setting DialogResult closes the window, and ShowDialog then returns true.
        /// </summary>
        private void OnOk(object sender, RoutedEventArgs e) => DialogResult = true;
    }
}
