/*
 * Draws a button on a text display, showing TextTrue or TextFalse according to the Pressed
 * property. Each character goes in its own symbol cell, starting at the element's location, and
 * the text is cut to ElementLength characters.
 */
using System;
using Nevron.Diagram;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Рендеринг кнопки
    /// </summary>
    [Serializable]
    internal sealed class ButtonRendering : ElementBaseRendering
    {   
        #region Constructor
        public ButtonRendering(ControlElement element)
            : base(element)
        {
        }
        #endregion
        /// <summary>
        /// Key of the property that caps how many characters are drawn.
        /// </summary>
        internal const string PropertyLength = "ElementLength";
        #region ElementBaseRendering members
        internal override void DrawToSegmentsDisplay(DisplayBaseRendering displayRendering)
        {
            throw new NotImplementedException();
        }

        internal override void DrawToTextDisplay(DisplayBaseRendering displayRendering)
        {
            var location = this._element.Location;
            var pressedProperty = this._element.GetProperty("Pressed");
            var textProperty = this._element.GetProperty("TextFalse");
            var length = Convert.ToInt32(this._element.GetProperty(PropertyLength).Value);
            // When Pressed is bound to a variable descriptor, TextFalse is shown. Only a literal
            // Pressed value is converted to bool to choose the text.
            if (!(pressedProperty.Value is Owen.ProgrammableRelay.IVariableDescriptor))
            {
                textProperty = Convert.ToBoolean(pressedProperty.Value) ? this._element.GetProperty("TextTrue") : this._element.GetProperty("TextFalse");
            }
            // The chosen text property must hold a non-null value, because ToString is called on
            // it directly.
            var text = textProperty.Value.ToString();
            // With ElementLength 4 and the text "PRESSED", only "PRES" is drawn, with character j
            // at X + j * SymbolWidth.
            for (var j = 0; (j < text.Length) && (j < length); j++)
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
