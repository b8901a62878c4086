// Stand-in for Nevron's size of lengths.
namespace Nevron.GraphicsCore
{
    [System.Serializable]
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
