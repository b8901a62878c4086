/*
 * Simulates a float editor with a value range and a fixed number of decimals. Text typed in the
 * view goes through BindedValue, where it is parsed leniently and redrawn in padded fixed-point
 * form. In-range input is sent to the host through Value; out-of-range input only sets Error,
 * which IDataErrorInfo reports for every column.
 */
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Properties;
using System;
using System.ComponentModel;
using System.Globalization;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public class FloatEditorSimulationViewModel : EditControlSimulationViewModel<float>, IDataErrorInfo
    {
        private string _bindedValue;
        private bool _isFocused = false;

        public string Error { get; protected set; } = "";

        public FloatEditorSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService): base(control, themeManager, simulationService)
        {
            var minValueProperty = control.GetProperty("MinValue");
            // Without range properties the range is 0 to float.MaxValue, and Precision 0 shows no
            // decimals.
            Minimum = Convert.ToSingle(minValueProperty?.Value ?? 0f);

            var maxValueProperty = control.GetProperty("MaxValue");
            Maximum = Convert.ToSingle(maxValueProperty?.Value ?? float.MaxValue);

            var precisionProperty = control.GetProperty("Precision");
            Precision = Convert.ToInt32(precisionProperty?.Value ?? 0);

            // Value is still 0 here, so the initial text is 0 in padded form.
            _bindedValue = ConvertValueToView(Value);
        }

        public override string BindedValue
        {
            get => _bindedValue;
            set
            {
                if (_bindedValue == value)
                    return;
                // Empty input keeps the old text and only notifies the view, so it shows that text
                // again.
                if (string.IsNullOrEmpty(value))
                {
                    RaisePropertyChanged();
                    return;
                }
                var converted = ConvertViewToFloat(value);
                // The text is reformatted before the range check, so even rejected input is stored
                // in normalized form.
                _bindedValue = ConvertValueToView(converted);
                if (IsValid(converted))
                {
                    Value = converted;
                    // Marks the edit as pending until the next simulation step; this is ignored
                    // while the simulation runs.
                    IsDataApplied = false;
                    Error = string.Empty;
                    RaisePropertyChanged();
                }
                else
                    Error = string.Format(Resources.ValueMustBeInRange, Minimum, Maximum);
            }
        }

        public override bool IsFocused
        {
            get => _isFocused;
            set
            {
                _isFocused = value;
                var converted = ConvertViewToFloat(BindedValue);
                if (_isFocused)
                {
                    // On gaining focus, text whose parsed value lies outside the range sets Error
                    // and makes the view re-read the text.
                    if (!(converted <= Maximum) || !(converted >= Minimum))
                    {
                        Error = string.Format(Resources.ValueMustBeInRange, Minimum, Maximum);
                        RaisePropertyChanged(nameof(BindedValue));
                    }
                }
            }
        }

        public float Minimum { get; }

        public float Maximum { get; }

        public int Precision { get; }

        public string this[string columnName] => Error;

        private bool IsValid(float value)
        {
            // A value equal to the current one is accepted even when it is outside the range.
            return _value == value || (value <= Maximum && value >= Minimum);
        }

        protected override float ConvertVariableToValue(object value)
        {
            try
            {
                return Convert.ToSingle(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Any conversion failure shows as 0.
                return 0f;
            }
        }

        protected override string ConvertValueToView(float value)
        {
            // Pads with zeros to the digit count of the rounded Maximum, plus the decimals and
            // point. E.g. Maximum 100 with Precision 1 gives 5 characters, so 2.5 shows as 002.5
            // and -2.5 as -002.5.
            var totalDigits = Precision == 0 ? Math.Round(Maximum).ToString().Length : Math.Round(Maximum).ToString().Length + Precision + 1;
            if (!(value >= 0))
                return (Math.Abs(value).ToString($"F{Precision}", CultureInfo.InvariantCulture)).PadLeft(totalDigits, '0').Insert(0, "-");
            else
                return value.ToString($"F{Precision}", CultureInfo.InvariantCulture).PadLeft(totalDigits, '0');
        }

        protected override object ConvertViewToVariableValue(string value)
        {
            return ConvertViewToFloat(value);
        }

        private float ConvertViewToFloat(string value)
        {
            // Commas count as decimal points and trailing points are dropped, so "12," parses as
            // 12; text that still fails, such as "1,234.5", gives 0.
            if (float.TryParse(value.Replace(',', '.').TrimEnd('.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
                return result;
            else
                return 0f;
        }
        
    }
}
