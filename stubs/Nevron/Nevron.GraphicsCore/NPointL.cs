// Stand-in for Nevron's point of lengths.
namespace Nevron.GraphicsCore
{
    public struct NPointL
    {
        public NPointL(float x, float y)
        {
            X = new NLength(x);
            Y = new NLength(y);
        }

        public NLength X { get; }

        public NLength Y { get; }
    }
}
