using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization
{
    /// <summary>
    /// One line of a symbol screen's grid: its cells, the shapes it manages (its menu button), the elements
    /// lying on it, and the commands of its menu.
    /// </summary>
    internal abstract class BaseLineGrid
    {
        protected readonly List<CellGrid> _cells = new List<CellGrid>();
        private readonly List<NShape> _managedShapes = new List<NShape>();

        internal List<CellGrid> Cells => _cells;

        /// <summary>The cells of the lines that the predicate takes (all when it is null).</summary>
        internal static IEnumerable<CellGrid> GetCells(IEnumerable<BaseLineGrid> lines, Func<CellGrid, bool> predicate) =>
            lines.SelectMany(line => line.Cells).Where(cell => predicate == null || predicate(cell));

        internal void AddManagedShape(NShape shape) => _managedShapes.Add(shape);

        internal IEnumerable<NShape> GetManagedShapes() => _managedShapes;

        internal static NNodeList GetManagedNodes(IEnumerable<BaseLineGrid> lines) => lines.SelectMany(line => line.GetManagedShapes()).ToNNodeList();

        /// <summary>The bounds of the line's cells.</summary>
        internal Nevron.GraphicsCore.NRectangleF Bounds => CellGrid.GetBounds(_cells);

        /// <summary>The elements whose centre lies on the line.</summary>
        internal abstract IEnumerable<NDiagramElement> GetChildNodes();

        internal abstract IEnumerable<NCommand> GetCommands();

        /// <summary>Moves the cells and the managed shapes (not the elements on the line).</summary>
        internal void Translate(float dx, float dy)
        {
            foreach (var cell in _cells)
            {
                var rect = cell.Rect;
                rect.Translate(dx, dy);
                cell.Rect = rect;
            }
            foreach (var shape in _managedShapes)
            {
                shape.Translate(dx, dy);
            }
        }

        /// <summary>The line was removed: its managed shapes go from the drawing.</summary>
        internal virtual void OnRemoved()
        {
            foreach (var shape in _managedShapes.Where(shape => shape.ParentNode != null))
            {
                ((NDiagramElementCollection)shape.ParentNode).RemoveChild(shape);
            }
        }

        internal void PaintBackground(Graphics graphics)
        {
            using (var fill = new SolidBrush(Color.FromArgb(128, Color.White)))
            using (var pen = new Pen(Color.FromArgb(192, Color.Black)))
            {
                foreach (var rect in _cells.Select(cell => cell.Rect.ToRectangleF()))
                {
                    graphics.FillRectangle(fill, rect);
                    graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }
        }
    }
}
