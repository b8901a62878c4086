// Stand-in for Nevron's kinds of text box input.
namespace Nevron.UI.WinForm.Controls
{
    public enum TextBoxInputMode
    {
        Numeric = 1,
        NonNegativeIntegerText
    }
}
