using System;
using System.Drawing;

namespace ElreVio.Visualization
{
    /// <summary>Pixels of a symbol screen to its cells and back: 40 pixels a symbol, 65 a line, from 5 pixels in.</summary>
    [Serializable]
    internal sealed class SymbolScreenCoordinatesConverter : IDisplayCoordinatesConverter
    {
        private const float Offset = 5f;
        private const float CellWidth = 40f;
        private const float LinePitch = 65f;

        public Point PixelToDisplayUnits(PointF point) =>
            new Point((int)Math.Floor((point.X - Offset) / CellWidth), (int)Math.Floor((point.Y - Offset) / LinePitch));

        public Point DisplayUnitsToPixel(Point point) =>
            new Point((int)(Offset + point.X * CellWidth), (int)(Offset + point.Y * LinePitch));
    }
}
