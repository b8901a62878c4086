// Stand-in for Nevron's point of integers.
namespace Nevron.GraphicsCore
{
    public struct NPoint
    {
        public NPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }
}
