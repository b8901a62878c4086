/*
 * A window that forwards hyperlink navigation and OK, Yes and No clicks to a MainPresenter. For
 * clicks it passes itself, so the presenter can act through IMainWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace ElreVio.MessageBox
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IMainWindow
    {
        private readonly MainPresenter _presenter;

        /// <summary>
        /// Explicit interface member mapped onto Window.DialogResult; in WPF, setting it on a
        /// window opened with ShowDialog closes that window.
        /// </summary>
        bool? IMainWindow.DialogResult
        {
            get => DialogResult;
            set => DialogResult = value;
        }

        public MainWindow(MainPresenter presenter)
        {
            // Checked before InitializeComponent so the XAML-wired handlers always have a
            // presenter.
            _presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));

            InitializeComponent();
        }
    

        private void OnRequestNavigateHandler(object sender, RequestNavigateEventArgs e)
        {
            // The navigation target reaches the presenter as a string.
            _presenter.HandleHyperLink(e.Uri.ToString());
            
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            _presenter.HandleOkClick(this);
        }

        private void OnYesClick(object sender, RoutedEventArgs e)
        {
            _presenter.HandleYesClick(this);
        }
        private void OnNoClick(object sender, RoutedEventArgs e)
        {
            _presenter.HandleNoClick(this);
        }

       
    }
}
