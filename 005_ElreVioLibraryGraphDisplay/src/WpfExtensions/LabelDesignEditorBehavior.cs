/*
 * Makes a TextBox act as an in-place label editor. It grows the box as text is typed, focuses the
 * box when the mouse moves over it, and leaves edit mode on Escape or loss of focus by clearing
 * the attached IsInEditMode property. The text present when focus arrives is kept, so that if the
 * Text binding reports a validation error the box is reset to that text before edit mode ends.
 * Sizes are clamped to the enclosing DesignCanvas when there is one.
 */
namespace ElreVio.LibraryGraphDisplay.WpfExtensions;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using ElreVio.LibraryGraphDisplay.Controls;

public class LabelDesignEditorBehavior : Behavior<TextBox>
{
    /// <summary>
    /// Text captured on focus, restored when the binding has a validation error.
    /// </summary>
    string _originalText = "";        

    public static readonly DependencyProperty IsInEditModeProperty =
        DependencyProperty.RegisterAttached("IsInEditMode", typeof(bool), typeof(LabelDesignEditorBehavior), new PropertyMetadata(false));    

    public static bool GetIsInEditMode(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsInEditModeProperty);
    }

    public static void SetIsInEditMode(DependencyObject obj, bool value)
    {
        obj.SetValue(IsInEditModeProperty, value);
    }

    /// <summary>
    /// DPI scale read once on attach and used for text measurement; it is not read again later.
    /// </summary>
    double _pixelsPerDip;

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.MouseMove += OnTextBoxMouseMove;

        AssociatedObject.LostFocus += OnTextBoxLostFocus;

        AssociatedObject.KeyDown += OnTextBoxKeyDown;

        AssociatedObject.GotFocus += OnTextBoxGotFocus;

        AssociatedObject.TextChanged += OnTextChanged;

        _pixelsPerDip = VisualTreeHelper.GetDpi(AssociatedObject).PixelsPerDip;

    }

    private void OnTextChanged(object sender, TextChangedEventArgs e)
    {
        // Measures the text with the box's own font settings. A trailing newline gets a
        // placeholder character appended, so the empty last line is counted in the height.
        Size MeasureString(string candidate)
        {
            if (candidate.EndsWith(System.Environment.NewLine))
            {
                candidate = candidate + "_";
            }

            var formattedText = new FormattedText(
                candidate,
                System.Globalization.CultureInfo.CurrentCulture,
                AssociatedObject.FlowDirection,
                new Typeface(AssociatedObject.FontFamily, AssociatedObject.FontStyle, AssociatedObject.FontWeight,
                    AssociatedObject.FontStretch),
                AssociatedObject.FontSize,
                Brushes.Black,
                new NumberSubstitution(),
                TextFormattingMode.Ideal,
                _pixelsPerDip);

            return new Size(formattedText.Width, formattedText.Height);
        }


        var textSize = MeasureString(AssociatedObject.Text);

        var canvas = AssociatedObject.FindVisualParent<DesignCanvas>();                

        // Width comes from the scrollable text extent plus horizontal padding, margin, border and
        // 15 extra units. For example, extent 100, padding 2+2, margin 0 and border 1+1 give 121.
        // Height comes from the measured text plus the same vertical insets.
        double desiredWidth = AssociatedObject.ExtentWidth + AssociatedObject.Padding.Left + AssociatedObject.Padding.Right + AssociatedObject.Margin.Left + AssociatedObject.Margin.Right + AssociatedObject.BorderThickness.Left + AssociatedObject.BorderThickness.Right + 15;
        double desiredHeight = 
            textSize.Height + 
            AssociatedObject.Padding.Top + 
            AssociatedObject.Padding.Bottom + 
            AssociatedObject.Margin.Top + 
            AssociatedObject.Margin.Bottom + 
            AssociatedObject.BorderThickness.Top + 
            AssociatedObject.BorderThickness.Bottom;

        // Clamps the size so the box does not grow past the canvas.
        if (canvas != null)
        {
            desiredWidth = System.Math.Min(desiredWidth, canvas.Width);
            desiredHeight = System.Math.Min(desiredHeight, canvas.Height);
        }

        // Only grows and never shrinks; SetCurrentValue leaves any binding on Width in place. With
        // an unset (NaN) Width the comparison is false and nothing is set.
        if (AssociatedObject.Width < desiredWidth)
        {
            AssociatedObject.SetCurrentValue(FrameworkElement.WidthProperty, desiredWidth);
        }

        // Height is raised to desiredHeight once the current height is below the bare text height.
        if (AssociatedObject.Height < textSize.Height)
        {
            AssociatedObject.SetCurrentValue(FrameworkElement.HeightProperty, desiredHeight);
        }
    }    

    private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
    {
        _originalText = AssociatedObject.Text;
        // Puts the caret at the end so typing appends to the existing label.
        AssociatedObject.CaretIndex = AssociatedObject.Text.Length;        
    }

    private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            // The original text is restored only when the binding reports a validation error.
            if (AssociatedObject.GetBindingExpression(TextBox.TextProperty).HasError)
            {
                AssociatedObject.SetCurrentValue(TextBox.TextProperty, _originalText);

            }           
            AssociatedObject.SetCurrentValue(IsInEditModeProperty, false);
           
            e.Handled = true;
        }

    }

    void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
    {
        if (AssociatedObject.GetBindingExpression(TextBox.TextProperty).HasError)
        {
            AssociatedObject.SetCurrentValue(TextBox.TextProperty, _originalText);
        }
        // Pushes the text to the source explicitly, after any restore, so the source receives
        // either the edit or the original text.
        AssociatedObject.GetBindingExpression(TextBox.TextProperty).UpdateSource();

        AssociatedObject.SetCurrentValue(IsInEditModeProperty, false);
    }

    private void OnTextBoxMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
    {
        // Focusing here raises GotFocus, which captures the original text.
        if (!AssociatedObject.IsFocused)
        {
            AssociatedObject.Focus();
        }
        e.Handled = true;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        AssociatedObject.MouseMove -= OnTextBoxMouseMove;
        AssociatedObject.LostFocus -= OnTextBoxLostFocus;
        AssociatedObject.KeyDown -= OnTextBoxKeyDown;
        AssociatedObject.GotFocus -= OnTextBoxGotFocus;
        AssociatedObject.TextChanged -= OnTextChanged;
    }
}
