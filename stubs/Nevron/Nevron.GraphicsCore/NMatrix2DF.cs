// Stand-in for Nevron's 2D transformation: a scale and an offset, as a view maps its scene to the device.
namespace Nevron.GraphicsCore
{
    public class NMatrix2DF
    {
        public NMatrix2DF(float scale, float offsetX, float offsetY)
        {
            Scale = scale;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        public float Scale { get; }

        public float OffsetX { get; }

        public float OffsetY { get; }

        public NPointF TransformPoint(NPointF point) => new NPointF(point.X * Scale + OffsetX, point.Y * Scale + OffsetY);

        public NPointF InvertPoint(NPointF point) => new NPointF((point.X - OffsetX) / Scale, (point.Y - OffsetY) / Scale);
    }
}
