using System.Windows;

namespace ElreVio.LibraryGraphDisplay.ScreensTransitions.Editor
{
    public partial class TransitionsEditorView : Window
    {
        public TransitionsEditorView() => InitializeComponent();

        /// <summary>
        /// Setting DialogResult also closes a window opened with ShowDialog.
        /// </summary>
        private void OnOk(object sender, RoutedEventArgs e) => DialogResult = true;
    }
}
