/*
 * Redraws an element for a character-based display. It removes and disposes the element's current
 * primitives, then draws a border the width of the desired size. It then lets the element's
 * rendering add its character cells and recomputes the element's bounds. Whether text can be shown
 * is decided by the draw-text strategy chosen for the display's code page.
 */
using Nevron.Diagram;
using Nevron.GraphicsCore;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Owen.ProgrammableRelay;
using ElreVio.Visualization.Strategies;

namespace ElreVio.Visualization
{
    [Serializable]
    internal sealed class TextDisplayRendering : DisplayBaseRendering
    {
        public TextDisplayRendering(BaseDisplayDescriptor displayDescriptor, IDrawTextStrategy drawTextStrategy) : base(displayDescriptor, drawTextStrategy) { }

        public override void Draw(ElementBaseRendering elementRendering)
        {
            ControlElement element = elementRendering.Element;
            // The disposable nodes are copied to a list before the children are removed, so they
            // can still be disposed once they are no longer in the element.
            List<IDisposable> disposable = element.Primitives.Nodes.OfType<IDisposable>().ToList();
            element.Primitives.RemoveAllChildren();
            foreach (IDisposable item in disposable)
            {
                item.Dispose();
            }

            DrawBorder(element);

            elementRendering.DrawToTextDisplay(this);

            // Bounds are recomputed last, so they include the border and every character cell.
            element.UpdateModelBounds();
        }

        public override bool CanDrawText(string text)
        {
            // The descriptor's special symbols are passed with the text, so the strategy for that
            // code page can accept them as drawable.
            return GetDrawTextStrategy(_displayDescriptor.CodePage).CanDrawText(text, _displayDescriptor.SpecialSymbols);
        }

        private static void DrawBorder(BaseElement element)
        {
            var location = element.Location;
            var size = element.DesireSize;

            using (GraphicsPath path = new GraphicsPath())
            {
                path.StartFigure();
                // The border is built in local coordinates from the origin. Its width comes from
                // DesireSize, but its height is always one symbol height, 60, whatever
                // DesireSize.Height holds. CloseFigure adds the left edge.
                path.AddLine(0, 0, size.Width, 0);
                path.AddLine(size.Width, 0, size.Width, BaseElement.SymbolHeight);
                path.AddLine(size.Width, BaseElement.SymbolHeight, 0, BaseElement.SymbolHeight);
                path.CloseFigure();
                using (NCustomPath startCursorPath = new NCustomPath(path, PathType.Open)
                {
                    Location = location,
                    Style = new NStyle
                    {
                        FillStyle = ControlElement.DefaultFillStyle,
                        StrokeStyle = new NStrokeStyle(Color.DimGray),
                    }
                })
                {
                    startCursorPath.CreateShape().Compose(element);
                }
            }
        }
    }
}
