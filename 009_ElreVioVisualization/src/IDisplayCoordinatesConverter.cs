using System.Drawing;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Converts between pixel coordinates and display units.
    /// </summary>
    public interface IDisplayCoordinatesConverter
    {
        /// <summary>
        /// Преобразует размер в пикселах в размер в единицах дисплея
        /// </summary>
        /// <param name="point">Размер в пикселах</param>
        /// <returns>Размер в единицах дисплея</returns>
        Point PixelToDisplayUnits(PointF point);

        /// <summary>
        /// Reverse of PixelToDisplayUnits; takes whole display units.
        /// </summary>
        Point DisplayUnitsToPixel(Point point);
    }
}
