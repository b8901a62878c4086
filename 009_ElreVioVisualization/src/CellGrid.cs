using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Представляет ячейку.
    /// </summary>
    public sealed class CellGrid
    {
        #region Fields
        /// <summary>
        /// The cell's position and size in document coordinates on the character grid.
        /// </summary>
        private NRectangleF _rectangle;
        #endregion

        #region Properties
        /// <summary>
        /// Текущий прямоугольник.
        /// </summary>
        internal NRectangleF Rect
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Инициализирует новый объект <see cref="CellGrid"/> 
        /// заданной ячейкой и заданным размером.
        /// </summary>
        /// <param name="point"> Указанный <see cref="Nevron.GraphicsCore.NPointF"/> </param>
        /// <param name="size"> Указанный размер <see cref="Nevron.GraphicsCore.NSizeF"/> </param>
        internal CellGrid(NPointF point, NSizeF size)
        {
            _rectangle = new NRectangleF(point, size);
        }
        #endregion

        /// <summary>
        /// Рассчитывает находится ли центр ячейки внутри границ заданного прямоугольника.
        /// </summary>
        /// <param name="rect">Указанный <see cref="Nevron.GraphicsCore.NRectangleF"/></param>
        internal bool CheckWithCenter(NRectangleF rect)
        {
            // A cell belongs to a rectangle only when its center is inside, so a rectangle that
            // only clips the edge of a cell does not include it.
            return rect.Contains(this._rectangle.Center);
        }

        /// <summary>
        /// Вычисляет предпочитаемые границы по ячейкам, центры которых попадают в прямоугольник.
        /// </summary>
        /// <param name="rect">Указанный <see cref="Nevron.GraphicsCore.NRectangleF"/></param>
        /// <param name="cells">Набор ячеек.</param>
        public static NRectangleF GetPrefferedBounds(NRectangleF rect, IEnumerable<CellGrid> cells)
        {
            // The selection rectangle snaps to whole cells. Example: 10x10 cells at 0 and 10 on
            // one row, with rect (4,0,10,10): only the center 15 falls inside, so the result is
            // (10,0,10,10).
            return GetBounds(cells.Where(item => item.CheckWithCenter(rect)));
        }

        /// <summary>
        /// Вычисляет границы прямоугольника.
        /// </summary>
        /// <param name="cells">Указанные ячейки <see cref="CellGrid"/>, вокруг которых будут вычислятся границы.</param>
        internal static NRectangleF GetBounds(IEnumerable<CellGrid> cells)
        {
            // When no cell matches, the result is NRectangleF.Empty. The first cell seeds the
            // union instead of combining with the empty start rectangle.
            return cells.Aggregate(NRectangleF.Empty, (current, cell) => current.IsEmpty ? cell.Rect : Union(cell.Rect, current));
        }

        /// <summary>
        /// Производим объединение двух заданых прямоугольников.
        /// </summary>
        /// <param name="rect1">Указанный первый прямоугольник.</param>
        /// <param name="rect2">Указанный второй прямоугольник.</param>
        private static NRectangleF Union(NRectangleF rect1, NRectangleF rect2)
        {
            // The union goes through the integer Rectangle of System.Drawing, so fractional
            // coordinates are converted to whole numbers before combining.
            return new NRectangleF(Rectangle.Union(rect1.ToRectangle(), rect2.ToRectangle()));
        }
    }
}
