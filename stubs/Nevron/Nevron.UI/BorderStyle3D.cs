// Stand-in for Nevron's border styles.
namespace Nevron.UI
{
    public enum BorderStyle3D
    {
        None,
        Flat,
        Sunken
    }
}
