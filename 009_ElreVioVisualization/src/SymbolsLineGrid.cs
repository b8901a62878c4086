using System.Collections.Generic;
using System.Linq;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using ElreVio.Visualization.Properties;

namespace ElreVio.Visualization
{
    /// <summary>A line of a symbol screen: one cell per symbol, with the menu to insert a line above or below it or remove it.</summary>
    internal sealed class SymbolsLineGrid : BaseLineGrid
    {
        private readonly SymbolsScreenDrawingDocument _document;

        internal SymbolsLineGrid(int row, float x, float y, NSizeF cellSize, SymbolsScreenDrawingDocument document)
            : this(row, new NPointF(x, y), cellSize, document)
        {
        }

        internal SymbolsLineGrid(int row, NPointF point, NSizeF cellSize, SymbolsScreenDrawingDocument document)
        {
            Row = row;
            _document = document;
            // One cell per display unit of width, side by side: cell i starts at X + i × cell
            // width, so cell 3 of width 6 starts at X + 18.
            for (var i = 0; i < document.WidthDisplayUnits; i++)
            {
                _cells.Add(new CellGrid(new NPointF(point.X + i * cellSize.Width, point.Y), cellSize));
            }
        }

        internal int Row { get; }

        internal override IEnumerable<Nevron.Diagram.NDiagramElement> GetChildNodes()
        {
            var bounds = Bounds;
            // An element belongs to the line when its bounds centre lies inside the line's bounds;
            // hovering elements never do. The list is a copy.
            return _document.ActiveLayer.Nodes.OfType<ControlElement>()
                .Where(element => !element.IsHoveringElement && bounds.Contains(element.Bounds.Center))
                .ToList();
        }

        /// <summary>
        /// Built lazily: each enumeration makes new commands. InsertLine with false inserts above,
        /// with true below.
        /// </summary>
        internal override IEnumerable<NCommand> GetCommands()
        {
            var insertAbove = new NCommand(new NCommandProperties { Text = Resources.String6 });
            insertAbove.Click += (sender, args) => _document.InsertLine(this, false);
            yield return insertAbove;
            var insertBelow = new NCommand(new NCommandProperties { Text = Resources.String7 });
            insertBelow.Click += (sender, args) => _document.InsertLine(this, true);
            yield return insertBelow;
            var remove = new NCommand(new NCommandProperties { Text = Resources.String8 });
            remove.Click += (sender, args) => _document.RemoveLine(this);
            yield return remove;
        }
    }
}
