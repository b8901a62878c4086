// Stand-in for Nevron's line segment.
namespace Nevron.GraphicsCore
{
    public struct NLineSegmentF
    {
        public NLineSegmentF(float x1, float y1, float x2, float y2)
        {
            Start = new NPointF(x1, y1);
            End = new NPointF(x2, y2);
        }

        public NLineSegmentF(NPointF start, NPointF end)
        {
            Start = start;
            End = end;
        }

        public NPointF Start { get; set; }

        public NPointF End { get; set; }
    }
}
