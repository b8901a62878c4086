// Stand-in for Nevron's measurement units.
namespace Nevron.GraphicsCore
{
    public class NGraphicsUnit
    {
        public static readonly NGraphicsUnit Pixel = new NGraphicsUnit();
    }
}
