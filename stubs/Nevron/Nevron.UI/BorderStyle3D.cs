// Stand-in for Nevron's 3D border styles.
namespace Nevron.UI
{
    public enum BorderStyle3D
    {
        Flat,
        Sunken
    }
}
