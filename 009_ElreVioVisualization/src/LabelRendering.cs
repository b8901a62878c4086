/*
 * Renders a label on a text display: each character of the Text property, up to ElementLength,
 * becomes a 40 by 60 text primitive placed left to right from the element's location. Segment and
 * graphics displays get nothing.
 */
using System;
using System.Globalization;
using Nevron.Diagram;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization
{
    [Serializable]
    internal sealed class LabelRendering : ElementBaseRendering
    {
        public LabelRendering(ControlElement element) : base(element) { }

        internal override void DrawToSegmentsDisplay(DisplayBaseRendering displayRendering)
        {
        }

        internal override void DrawToTextDisplay(DisplayBaseRendering displayRendering)
        {
            var elementLocation = _element.Location;

            var prop = _element.GetProperty("Text");
            // A null Text becomes a single space, so the label still fills one blank cell when
            // ElementLength is at least 1.
            string text = prop.Value != null ? prop.Value.ToString() : " ";

            prop = _element.GetProperty("ElementLength");
            int elementLength = Convert.ToInt32(prop.Value);

            // With "Hello" and ElementLength 3, cells "H", "e" and "l" sit at X, X + 40 and X +
            // 80.
            for (int index = 0; index < text.Length && index < elementLength; index++)
            {
                new NTextPrimitive(text[index].ToString(CultureInfo.InvariantCulture),
                                    elementLocation.X + index * BaseElement.SymbolWidth,
                                    elementLocation.Y,
                                    BaseElement.SymbolWidth,
                                    BaseElement.SymbolHeight).CreateShape().Compose(_element);
            }
        }

        internal override void DrawToGraphicsDisplay(DisplayBaseRendering displayRendering)
        {
        }
    }
}
