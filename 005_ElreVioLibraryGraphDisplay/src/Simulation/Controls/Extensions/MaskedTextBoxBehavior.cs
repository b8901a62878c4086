/*
 * Base for text box input filters. Before typed or pasted text lands, it builds the text that
 * would result and lets the subclass's IsValid decide; false cancels the input. Only insertions go
 * through IsValid, so deleting characters can leave text that IsValid would refuse.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal abstract class MaskedTextBoxBehavior : Behavior<TextBox>
    {
        protected abstract bool IsValid(string input);

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewTextInput += OnTextBoxPreviewTextInput;
            AssociatedObject.PreviewKeyDown += OnTextBoxKeyDown;
            DataObject.AddPastingHandler(AssociatedObject, OnPaste);
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Space is swallowed at key-down, so a space never reaches the text and no subclass
            // has to handle it.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewTextInput -= OnTextBoxPreviewTextInput;
            AssociatedObject.PreviewKeyDown -= OnTextBoxKeyDown;
            DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
        }

        private void OnTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsValid(ComposeText(e.Text));
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Pasted data that is not available as a string is left alone.
            string pasteText = e.SourceDataObject.GetData(e.FormatToApply) as string;
            if (pasteText != null && !IsValid(ComposeText(pasteText)))
            {
                e.Handled = true;
                e.CancelCommand();
            }
        }

        private string ComposeText(string changedText)
        {
            string text = AssociatedObject.Text;
            int selectionStart = AssociatedObject.SelectionStart;
            int selectionLength = AssociatedObject.SelectionLength;
            // The selection is replaced, not merely inserted into: text "1234" with selection
            // start 1, length 2 and typed "9" gives "194".
            return text
                .Remove(selectionStart, selectionLength)
                .Insert(selectionStart, changedText);
        }
    }
}
