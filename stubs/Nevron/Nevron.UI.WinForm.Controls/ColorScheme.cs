// Stand-in for Nevron's colour schemes.
namespace Nevron.UI.WinForm.Controls
{
    public enum ColorScheme
    {
        Aluminum,
        Office2010Silver,
        OpenXP
    }
}
