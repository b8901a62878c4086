/*
 * Lets Escape undo edits in a TextBox. The text is recorded each time the box gets focus, and
 * Escape puts that text back and drops focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class TextBoxEscapeKeyUndoBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Snapshot of Text taken at the most recent GotFocus.
        /// </summary>
        string? _originalText = "";

        protected override void OnAttached()
        {
            if (AssociatedObject is null)
            {
                return;
            }

            base.OnAttached();
            AssociatedObject.GotFocus += OnAssociatedObjectGotFocus;
            AssociatedObject.KeyDown += OnAssociatedObjectKeyDown;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject is null)
            {
                return;
            }

            AssociatedObject.KeyDown -= OnAssociatedObjectKeyDown;
            AssociatedObject.GotFocus -= OnAssociatedObjectGotFocus;

            base.OnDetaching();
        }

        private void OnAssociatedObjectGotFocus(object sender, RoutedEventArgs e)
        {
            _originalText = AssociatedObject.Text;
        }

        private void OnAssociatedObjectKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox is not null)
            {
                if (Key.Escape == e.Key)
                {
                    // Restores the text before clearing focus, so a binding that updates on
                    // LostFocus writes back the restored value and not the edited one.
                    textBox.Text = _originalText;
                    Keyboard.ClearFocus();
                    // Also clears logical focus in the scope, which keeps the box from regaining
                    // focus when the scope reactivates.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                }
            }
        }
    }
}
