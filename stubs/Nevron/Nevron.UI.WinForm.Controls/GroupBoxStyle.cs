// Stand-in for Nevron's group box styles.
namespace Nevron.UI.WinForm.Controls
{
    public enum GroupBoxStyle
    {
        MicrosoftOffice2003
    }
}
