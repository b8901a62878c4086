// Stand-in for Nevron's blend styles of a palette.
namespace Nevron.UI
{
    public enum BlendStyle
    {
        ActiveForm,
        Solid,
        Soft,
        Light,
        VS2010_1,
        Office12,
        Lighten,
        Office2010_Scheme,
        Depth
    }
}
