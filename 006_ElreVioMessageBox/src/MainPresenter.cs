using System.Windows;

namespace ElreVio.MessageBox
{
    /// <summary>
    /// Shows one message and turns the window's buttons into its dialog result. OK and Yes give
    /// true, No gives false; hyperlinks go to the caller's processor.
    /// </summary>
    public class MainPresenter
    {
        private readonly MainViewModel _viewModel;
        private readonly IHyperLinkProcessor _hyperLinkProcessor;

        public MainPresenter(MainViewModel viewModel, IHyperLinkProcessor hyperLinkProcessor = null)
        {
            _viewModel = viewModel;
            _hyperLinkProcessor = hyperLinkProcessor;
        }

        /// <summary>
        /// Modal, because the window's DialogResult can only be set on a window shown with
        /// ShowDialog.
        /// </summary>
        public bool? ShowDialog(Window owner = null)
        {
            var window = new MainWindow(this) { DataContext = _viewModel, Owner = owner };
            return window.ShowDialog();
        }

        public void HandleOkClick(IMainWindow window)
        {
            window.DialogResult = true;
        }

        public void HandleYesClick(IMainWindow window)
        {
            window.DialogResult = true;
        }

        public void HandleNoClick(IMainWindow window)
        {
            window.DialogResult = false;
        }

        public void HandleHyperLink(string uri)
        {
            _hyperLinkProcessor?.Process(uri);
        }
    }
}
