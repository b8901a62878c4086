/*
 * Makes pressing Enter in a TextBox drop focus. Losing focus lets a binding that updates on
 * LostFocus, the default for TextBox.Text, write the typed text back to its source.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    /// <summary>
    /// EnterKeyにフォーカスが外れるようにする
    /// </summary>
    public class TextBoxEnterKeyUpdateBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            // Returns before base.OnAttached when there is no TextBox, so no handler is hooked.
            if (AssociatedObject is null)
            {
                return;
            }

            base.OnAttached();
            AssociatedObject.KeyDown += OnAssociatedObjectKeyDown;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject is null)
            {
                return;
            }

            AssociatedObject.KeyDown -= OnAssociatedObjectKeyDown;

            base.OnDetaching();
        }

        private void OnAssociatedObjectKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox is not null)
            {
                var key = e.Key;
                // Return and Enter are the same Key value in WPF, so both tests match the same
                // key.
                if (Key.Return == key || Key.Enter == key)
                {
                    // EnterKeyにフォーカスを外します
                    var focusableForwardElement = textBox;
                    Keyboard.ClearFocus();
                    // Clears the logical focus recorded in the text box's focus scope as well as
                    // keyboard focus, so focus is not handed back to the box when the scope
                    // becomes active again.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(focusableForwardElement), null);
                }
            }
        }
    }
}
