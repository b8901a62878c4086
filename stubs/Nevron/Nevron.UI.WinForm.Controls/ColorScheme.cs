// Stand-in for Nevron's colour schemes.
namespace Nevron.UI.WinForm.Controls
{
    public enum ColorScheme
    {
        Aluminum,
        Gray,
        Lavander,
        Windows2000,
        WindowsXPSilver,
        Fog,
        VS2010 = 29,
        Office2016Gray,
        Office2010Silver,
        OpenXP
    }
}
