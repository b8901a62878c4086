// Stand-in for Nevron's blend styles of a palette.
namespace Nevron.UI
{
    public enum BlendStyle
    {
        ActiveForm,
        Office2010_Scheme,
        Depth
    }
}
