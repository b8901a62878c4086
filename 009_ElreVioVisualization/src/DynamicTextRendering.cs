/*
 * Draws a dynamic text element on a text display. A ushort key picks one string from the string
 * list of the Variable property, and that string is drawn character by character, up to
 * ElementLength characters. Any character that the display says it cannot draw is shown as the
 * replacement string.
 */
using System;
using ElreVio.Visualization.Elements.ElementProperties;
using Nevron.Diagram;
using System.Collections.Generic;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Рендеринг динамического текста
    /// </summary>
    [Serializable]
    internal sealed class DynamicTextRendering : ElementBaseRendering
    {
        /// <summary>
        /// Drawn in place of any single character that CanDrawText rejects.
        /// </summary>
        private const string ReplaceString = "?";
        
        #region Constructor
        public DynamicTextRendering(ControlElement element)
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
            var propertyVariable = (PropertyListString) this._element.GetProperty("Variable");
            var length = Convert.ToInt32(this._element.GetProperty("ElementLength").Value);
            
            var stringList = propertyVariable.StringList;
            ushort key = 0;
            // When the variable is bound to a descriptor, the first key in the list's key order is
            // used. An empty key set leaves the key at 0.
            if (propertyVariable.Value is Owen.ProgrammableRelay.IVariableDescriptor)
            {
                var array = new ushort[stringList.Keys.Count];
                stringList.Keys.CopyTo(array, 0);
                if (array.Length != 0)
                {
                    key = array[0];
                }
            }
            else
            {
                // A literal value is converted to ushort, so it must lie in the range 0 to 65535.
                key = Convert.ToUInt16(propertyVariable.Value);
            }
            // An empty list shows a single space; otherwise the string stored under the key is
            // used.
            var text = stringList.Count == 0 ? " " : stringList[key];

            for (var j = 0; (j < text.Length) && (j < length); j++)
            {
                // Each character is checked on its own. For example, "Aé" on a display that cannot
                // draw "é" appears as "A?".
                var value = text[j].ToString(System.Globalization.CultureInfo.CurrentCulture);
                if (!displayRendering.CanDrawText(value))
                {
                    value = ReplaceString;
                }
                var textPrimitive = new NTextPrimitive(value, location.X + (j * BaseElement.SymbolWidth), location.Y, BaseElement.SymbolWidth, BaseElement.SymbolHeight);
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
