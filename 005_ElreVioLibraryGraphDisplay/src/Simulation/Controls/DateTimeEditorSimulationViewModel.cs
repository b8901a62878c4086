/*
 * Simulates a date/time editor whose bound variable holds seconds since 1 January 2000 as an
 * unsigned 32-bit number. Values from the simulation arrive through UpdateValue, which fills the
 * date and time-part fields directly so nothing is sent back. Edits through CurrentDate, Hours,
 * Minutes or Seconds rebuild a DateTime, and SyncValues range-checks it and sends it to the host
 * as seconds. IsDataApplied shows whether the last edit has passed a simulation step, and Format
 * decides which date and time parts the view shows.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.Enums;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public class DateTimeEditorSimulationViewModel: VariableBindedControlSimulationViewModel, IDataErrorInfo
    {
        private static readonly DateTime _startTime = new DateTime(2000, 1, 1);
        /// <summary>
        /// The upper limit is the start plus uint.MaxValue seconds, about 136 years, so every
        /// in-range DateTime fits the variable's type.
        /// </summary>
        private static readonly DateTime _maxTime = _startTime.AddSeconds(uint.MaxValue);

        private DateTime _currentDate;
        private DateTime _fullValue;
        private int _hours;
        private int _minutes;
        private int _seconds;
        /// <summary>
        /// Stays true while no local edit is waiting for a simulation step.
        /// </summary>
        private bool _isDataApplied = true;

        public string Error { get; private set; } = string.Empty;

        public override Color ForegroundColor => IsEnabled
            ? _themeManager.CurrentTheme.ControlForegroundColor
            : _themeManager.CurrentTheme.ControlForegroundReadonlyColor;

        public override Color BackgroundColor => IsEnabled
            ? _themeManager.CurrentTheme.ControlBackgroundColor
            : _themeManager.CurrentTheme.ControlBackgroundReadonlyColor;

        public DateTimeExtendedStyle Format { get; }

        public DateTime MinDateTime => _startTime;

        public DateTime MaxDateTime => _maxTime;

        /// <summary>
        /// Each Is...Visible flag lists the styles that show that part; any style not listed hides
        /// it.
        /// </summary>
        public bool IsDateVisible => Format switch
        {
            DateTimeExtendedStyle.MonthYear => true,
            DateTimeExtendedStyle.DayMonth => true,
            DateTimeExtendedStyle.DayMonthYear => true,
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => true,
            _ => false
        };

        public bool IsHourVisible => Format switch
        {
            DateTimeExtendedStyle.HourMinute => true,
            DateTimeExtendedStyle.HourMinuteSecond => true,
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => true,
            _ => false
        };

        public bool IsMinuteVisible => Format switch
        {
            DateTimeExtendedStyle.MinuteSecond => true,
            DateTimeExtendedStyle.HourMinute => true,
            DateTimeExtendedStyle.HourMinuteSecond => true,
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => true,
            _ => false
        };

        public bool IsSecondVisible => Format switch
        {
            DateTimeExtendedStyle.MinuteSecond => true,
            DateTimeExtendedStyle.HourMinuteSecond => true,
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => true,
            _ => false
        };

        /// <summary>
        /// Every column reports the same single Error text.
        /// </summary>
        public string this[string columnName] => Error;

        public DateTime CurrentDate
        {
            get => _currentDate;
            set
            {
                _currentDate = value;
                // Each part setter rebuilds the whole DateTime from the current date and all three
                // time fields. The fields must therefore form a valid time (hours 0–23, minutes
                // and seconds 0–59), or the DateTime constructor throws.
                SyncValues(CombinedTime);
            }
        }

        public int Hours
        {
            get => _hours;
            set
            {
                _hours = value;
                SyncValues(CombinedTime);
            }
        }

        public int Minutes
        {
            get => _minutes;
            set
            {
                _minutes = value;
                SyncValues(CombinedTime);
            }
        }

        public int Seconds
        {
            get => _seconds;
            set
            {
                _seconds = value;
                SyncValues(CombinedTime);
            }
        }

        public bool IsDataApplied
        {
            get => _isDataApplied;
            set
            {
                if (_isDataApplied == value)
                    return;
                // While the simulation runs the flag cannot be cleared, so edits made then never
                // show as pending; setting it true is always allowed.
                if (_simulationService.IsRunning && !value)
                    return;

                _isDataApplied = value;
                RaisePropertyChanged();
            }
        }

        public bool IsFocused { get; set; }

        /// <summary>
        /// Only the date part of _currentDate is used; the time comes from the three separate
        /// fields.
        /// </summary>
        private DateTime CombinedTime => new DateTime(_currentDate.Year,
            _currentDate.Month,
            _currentDate.Day,
            _hours,
            _minutes,
            _seconds);

        public DateTimeEditorSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager,
            ISimulationService simulationService) : base(control, themeManager, simulationService)
        {
            var formatProperty = control.GetProperty("DateTimeStyle");
            // A missing style property falls back to the enum member with value 0.
            Format = (DateTimeExtendedStyle) Enum.ToObject(typeof(DateTimeExtendedStyle), formatProperty?.Value ?? 0);

            // Both start at the lower limit of the range, which matches a variable value of 0.
            _currentDate = _startTime;
            _fullValue = _startTime;

            // Each executed step marks pending edits as applied.
            _simulationService.StepExecuted += OnSimulationServiceStepExecuted;
        }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);
            if (variable != _valueVariable) 
                return;
                
            // The backing fields are written directly, bypassing the setters, so an incoming value
            // does not trigger SyncValues and get sent straight back to the host.
            _fullValue = ConvertVariableToValue(value);
            _currentDate = _fullValue;
            _hours = _fullValue.Hour;
            _minutes = _fullValue.Minute;
            _seconds = _fullValue.Second;
            Error = string.Empty;
            // While the editor has focus, the view is not told to re-read the parts, so typing is
            // not overwritten; the fields still hold the new value.
            if (!IsFocused)
            {
                RaisePropertyChanged(nameof(CurrentDate));
                RaisePropertyChanged(nameof(Hours));
                RaisePropertyChanged(nameof(Minutes));
                RaisePropertyChanged(nameof(Seconds));
            }
        }

        private void SyncValues(DateTime converted)
        {
            // Cleared first; IsDataApplied ignores this while the simulation is running.
            IsDataApplied = false;
            if (IsValid(converted))
            {
                _fullValue = converted;
                // Only an in-range value reaches the host; otherwise _fullValue keeps the last
                // valid value and only Error changes.
                _simulationService.UpdateHostWithVariableValue(_valueVariable, ConvertToVariableType(_fullValue));
                Error = string.Empty;
            }
            else
                Error = string.Format(Resources.ValueMustBeInRange, _startTime, _maxTime);
        }

        private DateTime ConvertVariableToValue(object value)
        {
            // E.g. 3600 becomes 01:00:00 on the start date.
            var seconds = Convert.ToDouble(value);
            return _startTime.AddSeconds(seconds);
        }

        private string ConvertValueToView(DateTime value)
        {
            return value.ToString(Format.ToTimeFormat());
        }

        private DateTime ConvertTimeStringToDateTime(string value)
        {
            try
            {
                // Reads two-digit fields at fixed positions onto the start date, e.g. "12:34" in
                // HourMinute gives 12 h 34 min. HourMinuteSecond and DayMonthYearHourMinuteSecond
                // both read "HH:mm:ss", and any other style returns the current value unchanged.
                return Format switch
                {
                    DateTimeExtendedStyle.HourMinute => new DateTime(_startTime.Year,
                        _startTime.Month,
                        _startTime.Day,
                        int.Parse(value.Substring(0, 2)),
                        int.Parse(value.Substring(3)),
                        0),
                    DateTimeExtendedStyle.MinuteSecond => new DateTime(_startTime.Year,
                        _startTime.Month,
                        _startTime.Day,
                        0,
                        int.Parse(value.Substring(0, 2)),
                        int.Parse(value.Substring(3))),
                    DateTimeExtendedStyle.HourMinuteSecond => new DateTime(_startTime.Year,
                        _startTime.Month,
                        _startTime.Day,
                        int.Parse(value.Substring(0, 2)),
                        int.Parse(value.Substring(3, 2)),
                        int.Parse(value.Substring(6))),
                    DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => new DateTime(_startTime.Year,
                        _startTime.Month,
                        _startTime.Day,
                        int.Parse(value.Substring(0, 2)),
                        int.Parse(value.Substring(3, 2)),
                        int.Parse(value.Substring(6))),
                    _ => _fullValue,
                };
            }
            catch (FormatException)
            {
                // Non-numeric digits give the start time instead of an error.
                return _startTime;
            }
        }

        private uint ConvertToVariableType(DateTime dateTime)
        {
            var timespan = TimeSpan.FromTicks(dateTime.Ticks - _startTime.Ticks);
            // Convert.ToUInt32 rounds the seconds to the nearest whole number, e.g. 01:00:00 on
            // the start date gives 3600.
            return Convert.ToUInt32(timespan.TotalSeconds);
        }

        private bool IsValid(DateTime dateTime)
        {
            // Both limits are inclusive.
            return dateTime >= _startTime && dateTime <= _maxTime;
        }

        private void OnSimulationServiceStepExecuted(object sender, EventArgs e)
        {
            IsDataApplied = true;
        }
    }
}
