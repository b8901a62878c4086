/*
 * Implements IDialogMessageService by passing the text, caption and buttons to the WPF MessageBox
 * and returning the user's choice.
 */
using System.Windows;
using System.Windows.Controls;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    class MessageBoxDialogService : IDialogMessageService
    {
        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons)
        {
            return MessageBox.Show(messageBoxText, caption, buttons);
        }
    }
}
