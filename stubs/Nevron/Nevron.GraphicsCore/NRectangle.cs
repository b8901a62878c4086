// Stand-in for Nevron's rectangle of integers.
namespace Nevron.GraphicsCore
{
    public struct NRectangle
    {
        public NRectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int Right => X + Width;

        public int Bottom => Y + Height;
    }
}
