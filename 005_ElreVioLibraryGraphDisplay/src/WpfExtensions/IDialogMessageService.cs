/*
 * Puts a WPF message box behind an interface that returns the MessageBoxResult.
 */
using System.Windows;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public interface IDialogMessageService
    {
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons);
    }
}
