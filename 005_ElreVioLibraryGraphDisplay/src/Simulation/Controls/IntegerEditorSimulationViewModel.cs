/*
 * Edits an unsigned integer variable shown as fixed-point text. The digits are kept in
 * _bindedValue without a separator, left-padded with zeros to the digit count of Maximum. The
 * getter inserts the invariant "." Precision digits from the right; the setter removes it,
 * range-checks the number and only then writes Value. An out-of-range entry keeps the typed digits
 * but not the value, and is reported through Error, which the IDataErrorInfo indexer returns for
 * every property name.
 */
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Properties;
using System;
using System.ComponentModel;
using System.Globalization;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public class IntegerEditorSimulationViewModel : EditControlSimulationViewModel<uint>, IDataErrorInfo
    {
        private static readonly string _separator = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;
        private readonly int _precision;
        private string _bindedValue;
        private bool _isFocused;

        public IntegerEditorSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            Minimum = Convert.ToUInt32(control.GetProperty("MinValue")?.Value ?? 0);
            // Missing properties fall back to 0 and uint.MaxValue; the latter pads every value to
            // 10 digits.
            Maximum = Convert.ToUInt32(control.GetProperty("MaxValue")?.Value ?? uint.MaxValue);
            _precision = Convert.ToInt32(control.GetProperty("Precision")?.Value ?? 0);
            _bindedValue = ConvertValueToView(Value);
        }

        public override string BindedValue
        {
            get
            {
                if (_precision == 0 || _bindedValue.Length <= _precision)
                {
                    return _bindedValue;
                }

                // Example: Maximum 99999 and Precision 2 store 42 as "00042" and show "000.42".
                return _bindedValue.Insert(_bindedValue.Length - _precision, _separator);
            }

            set
            {
                if (_bindedValue == value)
                {
                    return;
                }

                if (string.IsNullOrEmpty(value))
                {
                    // Clearing the box keeps the value; the notification makes the view read back
                    // the last stored text.
                    RaisePropertyChanged();
                }
                else
                {
                    value = _precision > 0 ? value.Replace(_separator, string.Empty) : value;
                    // _bindedValue is updated even when the number is refused, so the getter keeps
                    // showing what was typed.
                    _bindedValue = ToDeviceView(value);
                    uint newValue = ConvertVariableToValue(value);
                    if (IsValid(newValue))
                    {
                        Value = newValue;

                        IsDataApplied = false;
                        Error = string.Empty;
                        RaisePropertyChanged();
                    }
                    else
                    {
                        Error = string.Format(Resources.ValueMustBeInRange, Minimum, Maximum);
                    }
                }
            }
        }

        public string Error { get; protected set; } = string.Empty;

        public override bool IsFocused { 
            get => _isFocused;
            set 
            {
        
                _isFocused = value;
                // On focus, a stored out-of-range number sets the range error again and
                // re-notifies BindedValue, so the view re-queries its errors.
                if (_isFocused && IsOutOfValidRange())
                {
                    Error = string.Format(Resources.ValueMustBeInRange, Minimum, Maximum);
                    RaisePropertyChanged(nameof(BindedValue));
                }

                bool IsOutOfValidRange()
                {
                    uint number = ConvertVariableToValue(_bindedValue);
                    return number > Maximum || number < Minimum;
                
                }
            }
        }

        public string this[string columnName] => Error;

        public uint Minimum { get; }

        public uint Maximum { get; }

        private bool IsValid(uint value)
        {
            // The current value always passes, even when it lies outside Minimum..Maximum.
            return _value == value || (value <= Maximum && value >= Minimum);
        }

        protected override uint ConvertVariableToValue(object value)
        {
            // Empty text converts to 0; other text must parse as a uint, or Convert.ToUInt32
            // throws.
            return Convert.ToUInt32(value as string == "" ? 0 : value);
        }

        protected override string ConvertValueToView(uint value)
        {
            return ToDeviceView(value.ToString());
        }

        protected override object ConvertViewToVariableValue(string value)
        {
            return Convert.ToUInt32(value);
        }

        private string ToDeviceView(string value)
        {
            // PadLeft never truncates, so longer text is kept as it is.
            return value.PadLeft(Maximum.ToString().Length, '0');
        }
    }
}
