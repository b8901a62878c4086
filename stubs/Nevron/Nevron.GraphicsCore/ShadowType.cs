// Stand-in for Nevron's kinds of shadow.
namespace Nevron.GraphicsCore
{
    public enum ShadowType
    {
        None,
        Solid
    }
}
