// Stand-in for Nevron's size of lengths.
namespace Nevron.GraphicsCore
{
    public struct NSizeL
    {
        public NSizeL(float width, float height)
        {
            Width = new NLength(width);
            Height = new NLength(height);
        }

        public NLength Width { get; }

        public NLength Height { get; }
    }
}
