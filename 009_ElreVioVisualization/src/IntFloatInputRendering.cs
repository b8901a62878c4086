/*
 * Renders a numeric input element on a text display. It joins TextBefore, the variable's formatted
 * default value and TextAfter, then cuts the result to ElementLength characters. Each character
 * becomes its own 40 by 60 text primitive, laid out left to right from the element's location.
 * Segment and graphics displays get nothing.
 */
using Nevron.Diagram;
using Nevron.GraphicsCore;
using System;
using System.Globalization;
using System.Text;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Enums;

namespace ElreVio.Visualization
{
    [Serializable]
    internal sealed class IntFloatInputRendering : ElementBaseRendering
    {
        public IntFloatInputRendering(ControlElement element) : base(element) { }

        internal override void DrawToSegmentsDisplay(DisplayBaseRendering displayRendering)
        {
        }

        internal override void DrawToTextDisplay(DisplayBaseRendering displayRendering)
        {
            var elementLocation = _element.Location;

            // Textual text before the value
            StringBuilder sb = new StringBuilder();
            var prop = _element.GetProperty("TextBefore");
            sb.Append(prop.Value ?? string.Empty);

            prop = _element.GetProperty("SignsCount");
            byte digitCount = Convert.ToByte(prop.Value);

            var variableProp = _element.GetProperty("Variable");
            // The VariableType property's value goes through a byte to become the enum, which
            // picks integer or fractional formatting.
            BindingVariableType variableType = (BindingVariableType) Convert.ToByte(((PropertyConstantEnum<BindingVariableType>)_element.GetProperty("VariableType")).Value);

            var decPlacesProp = (PropertyDecimalPlaces)_element.GetProperty("DecimalPlaces");
            // With automatic decimal places, decPlaces is 0 and is not used, because
            // GetFormattedString builds its own pattern.
            byte decPlaces = decPlacesProp.Auto ? (byte)0 : Convert.ToByte(decPlacesProp.Value);

            // The value
            sb.Append(GetFormattedString(variableProp.DefaultValue, variableType, digitCount, decPlaces, decPlacesProp.Auto));

            // Textual text after the value
            prop = _element.GetProperty("TextAfter");
            sb.Append(prop.Value ?? string.Empty);

            int elementLength = Convert.ToInt32(_element.GetProperty("ElementLength").Value);

            // Stops at whichever ends first, the text or ElementLength, so a 12-character string
            // in a 5-cell element shows only its first 5 characters.
            for (int index = 0; index < elementLength && index < sb.Length; index++)
            {
                new NTextPrimitive(sb[index].ToString(CultureInfo.InvariantCulture),
                                                    elementLocation.X + index * BaseElement.SymbolWidth,
                                                    elementLocation.Y,
                                                    BaseElement.SymbolWidth,
                                                    BaseElement.SymbolHeight).CreateShape().Compose(_element);
            }
        }

        private static string GetFormattedString(object value, BindingVariableType type, byte digitCount, byte decPlaces, bool autoFormat)
        {
            // The value must be a string or null. An empty value gives blanks: digitCount wide for
            // integers, or digitCount + 2 for fractions to cover the sign and the decimal point.
            if (string.IsNullOrEmpty((string)value))
            {
                return type != BindingVariableType.Integer
                ? new string(' ', digitCount + 2)
                : new string (' ', digitCount);
            }

            double number = Convert.ToDouble(value);

            if (type == BindingVariableType.Integer)
            {
                // The cast truncates toward zero, then the value is padded with zeros: digitCount
                // 3 turns "7.9" into "007" and "-5" into "-005".
                return ((int)number).ToString(new string('0', digitCount));
            }

            // The three sections cover positive, negative and zero values, and zero gets a plus
            // sign. In auto mode, digitCount 4 gives "+0.000", so 3.14159 becomes "+3.142". In
            // manual mode, digitCount 4 and decPlaces 1 give "+000.0", so 12.34 becomes "+012.3".
            string fmt = autoFormat
                ? $"+0.{new string('0', digitCount - 1)};-0.{new string('0', digitCount - 1)};+0.{new string('0', digitCount - 1)}"
                : $"+{new string('0', digitCount - decPlaces)}.{new string('0', decPlaces)};-{new string('0', digitCount - decPlaces)}.{new string('0', decPlaces)};+{new string('0', digitCount - decPlaces)}.{new string('0', decPlaces)}";

            // Parsing and formatting both use the current culture.
            return number.ToString(fmt);
        }

        internal override void DrawToGraphicsDisplay(DisplayBaseRendering displayRendering)
        {
        }
    }
}
