/*
 * Draws a clock element on a text display. It formats the DateTime of the Variable property with
 * that property's DisplayFormat and draws each resulting character in its own symbol cell,
 * starting at the element's location.
 */
using System;
using ElreVio.Visualization.Elements.ElementProperties;
using Nevron.Diagram;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Рендеринг часов
    /// </summary>
    [Serializable]
    internal sealed class ClockRendering : ElementBaseRendering
    {
        #region Constructor
        public ClockRendering(ControlElement element)
            : base(element)
        {
        }
        #endregion

        #region Element base rendering
        internal override void DrawToSegmentsDisplay(DisplayBaseRendering displayRendering)
        {
            throw new NotImplementedException();
        }

        internal override void DrawToTextDisplay(DisplayBaseRendering displayRendering)
        {
            var location = this._element.Location;
            // The cast requires the Variable property to be a PropertyDateTime; any other type
            // raises InvalidCastException.
            var prop = (PropertyDateTime) this._element.GetProperty("Variable");
            string text = prop.DateTime.ToString(prop.DisplayFormat) ?? " ";
            // No ElementLength cap applies here. The whole formatted string is drawn, so a longer
            // format such as "dd.MM.yyyy HH:mm" (16 characters) extends the element 16 cells to
            // the right.
            for (var j = 0; j < text.Length; j++)
            {
                var textPrimitive = new NTextPrimitive(
                    text[j].ToString(System.Globalization.CultureInfo.InvariantCulture),
                    location.X + (j * BaseElement.SymbolWidth),
                    location.Y,
                    BaseElement.SymbolWidth,
                    BaseElement.SymbolHeight);
                textPrimitive.CreateShape().Compose(this._element);
            }
        }

        internal override void DrawToGraphicsDisplay(DisplayBaseRendering displayRendering)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
