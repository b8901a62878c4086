/*
 * Chooses a view-model class from a model's Type string. The four editor types share
 * VariableEditorViewModel and differ only in the function passed in, which builds a zero-filled
 * placeholder string sized from the model's properties: maximum/minimum value, precision, or date
 * style. Unknown types get the base VisualControlViewModel.
 */
namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls
{
    using Models;

    using System;
    using System.Linq;

    public static class ViewModelFactory
    {
        public static VisualControlViewModel CreateViewModel(VisualControlModel model)
        {
            // Matches the exact full type-name string. Any other value, including null, falls
            // through to the base view model.
            return model.Type switch
            {
                "ElreVio.LibraryGraphDisplay.Models.LabelModel" => new LabelViewModel(model),
                "ElreVio.LibraryGraphDisplay.Models.DynamicTextModel" => new DynamicTextViewModel(model),
                "ElreVio.LibraryGraphDisplay.Models.IntegerEditorModel" => new VariableEditorViewModel(model, ToIntegerString),
                "ElreVio.LibraryGraphDisplay.Models.FloatEditorModel" => new VariableEditorViewModel(model, ToFloatString),
                "ElreVio.LibraryGraphDisplay.Models.TimeModel" => new VariableEditorViewModel(model, ToTimeString),
                "ElreVio.LibraryGraphDisplay.Models.IpModel" => new VariableEditorViewModel(model, ToIpString),
                "ElreVio.LibraryGraphDisplay.Models.IndicationModel" => new IndicationViewModel(model),
                "ElreVio.LibraryGraphDisplay.Models.BarModel" => new BarViewModel(model),
                _ => new VisualControlViewModel(model),
            };
        }

        private static string ToIntegerString(VisualControlModel model)
        {
            var maxValueProperty = model.GetProperty(nameof(IntegerEditorModel.MaxValue));
            var precisionProperty = model.GetProperty(nameof(IntegerEditorModel.Precision));

            // With neither property present, the placeholder is five zeros.
            if (maxValueProperty == null && precisionProperty == null)
            {
                return "00000";
            }

            if (precisionProperty == null)
            {
                // With no Precision, the MaxValue text itself is returned rather than zeros:
                // MaxValue 1234 gives "1234".
                return maxValueProperty.Value?.ToString() ?? "00000";
            }

            var maxValue = maxValueProperty.Value?.ToString() ?? "00000";
            var precision = Convert.ToInt32(precisionProperty.Value);
            // For example, MaxValue 9999 and Precision 2 give "0000", with a point inserted at
            // index 2 to make "00.00". Precision 0 or at least the digit count leaves "0000"
            // without a point. Convert.ToInt32 on null yields 0.
            var zeroString = new string(Enumerable.Repeat('0', maxValue.Length).ToArray());

            return precision == 0 || maxValue.Length <= precision ? zeroString : zeroString.Insert(maxValue.Length - precision, ".");
        }

        private static string ToFloatString(VisualControlModel model)
        {
            var maxValueProperty = model.GetProperty(nameof(FloatEditorModel.MaxValue));
            var minValueProperty = model.GetProperty(nameof(FloatEditorModel.MinValue));

            string NumberByCharsCount(int numberOfChars)
            {
                var number = new char[numberOfChars];

                for (var i = 0; i < numberOfChars; i++)
                {
                    number[i] = '0';
                }

                return new string(number);
            }

            bool IsNegativeOnly()
            {
                // A leading minus is used only when both bounds exist and both are negative.
                return maxValueProperty?.Value != null && minValueProperty?.Value != null &&
                       Convert.ToDouble(maxValueProperty.Value) < 0 && Convert.ToDouble(minValueProperty.Value) < 0;
            }

            // Gives the width of the integer part. If either bound is missing, it uses the digit
            // count of int.MaxValue (10). If a truncated bound falls outside the int range, it
            // uses 10. Otherwise it uses the longer digit count of the two magnitudes. For
            // example, 150.7 and -3.2 truncate to 150 and -3, giving 3.
            int SelectMaxSymbolsCountForIntBasedDeviceControl()
            {
                var intMaxValueProperty    = model.GetProperty(nameof(FloatEditorModel.MaxValue   ));
                var intMinValueProperty = model.GetProperty(nameof(FloatEditorModel.MinValue));

                if (intMaxValueProperty == null || intMinValueProperty == null)
                {
                    return int.MaxValue.ToString().Length;
                }

                var truncatedMaxValue      = Math.Truncate(Convert.ToDouble(intMaxValueProperty.Value)   );
                var truncatedMinValue = Math.Truncate(Convert.ToDouble(intMinValueProperty.Value));

                return truncatedMaxValue > int.MaxValue || truncatedMinValue < int.MinValue ? 10 : Math.Max(Math.Abs(truncatedMaxValue).ToString().Length, Math.Abs(truncatedMinValue).ToString().Length);
            }

            var sign = IsNegativeOnly() ? "-" : string.Empty;
            var maxSymbols = SelectMaxSymbolsCountForIntBasedDeviceControl();
            // With no Precision property, one decimal zero is appended. Precision 0 gives no
            // point, and Precision n gives n zeros. For example, bounds 150.7 and -3.2 with
            // Precision 2 give "000.00".
            var decimalCountProperty = model.GetProperty("Precision");

            return decimalCountProperty == null ? $"{sign}{NumberByCharsCount(maxSymbols)}.0" : Convert.ToInt32(decimalCountProperty.Value) switch
            {
                0 => $"{sign}{NumberByCharsCount(maxSymbols)}",
                var decimalPoints => $"{sign}{NumberByCharsCount(maxSymbols)}.{NumberByCharsCount(decimalPoints)}"
            };
        }

        private static string ToTimeString(VisualControlModel model)
        {
            var timeStyleProperty = model.GetProperty("DateTimeStyle");
            if (timeStyleProperty == null)
            {
                return string.Empty;
            }

            // Enum.ToObject maps the stored underlying value onto the enum. Values not listed
            // below give an empty placeholder.
            var timeFormat = Enum.ToObject(typeof (Enums.DateTimeExtendedStyle), timeStyleProperty.Value);
            return timeFormat is Enums.DateTimeExtendedStyle dateTimeExtendedStyle ? dateTimeExtendedStyle switch
            {
                Enums.DateTimeExtendedStyle.DayMonth => "01.01",
                Enums.DateTimeExtendedStyle.DayMonthYear => "01.01.2000",
                Enums.DateTimeExtendedStyle.MonthYear => "01.2000",
                Enums.DateTimeExtendedStyle.HourMinute => "00:00",
                Enums.DateTimeExtendedStyle.HourMinuteSecond => "00:00:00",
                Enums.DateTimeExtendedStyle.MinuteSecond => "00:00",
                Enums.DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => "01.01.2000 00:00:00",
                _ => string.Empty
            } : string.Empty;
        }

        private static string ToIpString(VisualControlModel model)
        {
            // A fixed dotted-quad placeholder; the model is not read.
            return "000.000.000.000";
        }
    }
}
