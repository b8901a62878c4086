/*
 * Draws a boolean input element on a text display as one text primitive per character, laid out
 * left to right from the element's location. The text is built from TextBefore, then TextTrue or
 * TextFalse chosen by the Variable property, then TextAfter. The result is cut to ElementLength
 * characters.
 */
using System;
using ElreVio.Visualization.Elements.ElementProperties;
using Nevron.Diagram;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Рендеринг булевого элемента
    /// </summary>
    [Serializable]
    internal sealed class BooleanInputRendering : ElementBaseRendering
    {
        #region Constructor
        public BooleanInputRendering(ControlElement element)
            : base(element)
        {
        }
        #endregion

        #region ElementBaseRendering
        internal override void DrawToSegmentsDisplay(DisplayBaseRendering displayRendering)
        {
            throw new NotImplementedException();
        }
        
        internal override void DrawToTextDisplay(DisplayBaseRendering displayRendering)
        {
            var location = this._element.Location;
            var text = new System.Text.StringBuilder();
            var propertyText = this._element.GetProperty("TextBefore");
            // A null property value adds nothing, so a missing prefix leaves no gap.
            text.Append(propertyText.Value  ?? string.Empty );

            var propertyVariable = this._element.GetProperty("Variable");
            // When the variable is bound to a variable descriptor, its state comes from the
            // simulator bytes. The first four bytes are read as a UInt32: zero selects TextFalse
            // and any other value selects TextTrue. Otherwise the literal value is converted to
            // bool.
            if (propertyVariable.Value is IVariableDescriptor)
            {
                propertyText = BitConverter.ToUInt32(propertyVariable.ValueSimulator, 0) == 0 ? this._element.GetProperty("TextFalse") : this._element.GetProperty("TextTrue");
            }
            else
            {
                propertyText = Convert.ToBoolean(propertyVariable.Value) ? this._element.GetProperty("TextTrue") : this._element.GetProperty("TextFalse");
            }
            text.Append(propertyText.Value ?? string.Empty);

            propertyText = this._element.GetProperty("TextAfter");
            text.Append(propertyText.Value  ?? string.Empty );

            var lengthProperty = this._element.GetProperty("ElementLength");
            var length = Convert.ToInt32(lengthProperty.Value);
            
            // Both limits apply. For example, the text "Lamp:ON" (7 characters) with ElementLength
            // 4 draws only "Lamp", and a length of zero or less draws nothing.
            for (var j = 0; (j < text.Length) && (j < length); j++)
            {
                // Each character gets a cell one SymbolWidth wide, so character j sits at X + j *
                // SymbolWidth on the same row.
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
