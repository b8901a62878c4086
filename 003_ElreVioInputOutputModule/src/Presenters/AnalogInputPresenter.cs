/*
 * Mediates between an analog input view and its model. It exposes model settings as properties and
 * as current-culture strings, and accepts typed text through Apply methods that parse, range-check
 * and then store. Parsing turns a comma into a dot and uses the invariant culture. Out-of-range
 * values raise the validator's OverflowException, while unparsable text is rethrown as a
 * FormatException naming the allowed range.
 */
using ElreVio.InputOutputModule.Enums;
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Validators;
using System;
using System.Globalization;

namespace ElreVio.InputOutputModule.Presenters
{
    public sealed class AnalogInputPresenter
    {
        private readonly AnalogInputModel _model;

        public AnalogInputModel Model => _model;

        public TypeInputEnum WorkMode
        {
            get => _model.WorkMode;
            // Delegates to the model setter, so WorkModeChanging subscribers can cancel the
            // change.
            set => _model.WorkMode = value;
        }

        public TypeSensorEnum SensorType
        {
            get => _model.SensorType;
            set
            {
                // The comparison is taken before assigning, because after the assignment the old
                // value is gone.
                var changed = _model.SensorType != value;
                _model.SensorType = value;

                // Changing to the current sensor resets the scale limits to 0 and 1; other sensor
                // types, and the same sensor set again, keep the limits they had.
                if (changed && value == TypeSensorEnum.Current)
                {
                    _model.LowLimit = AnalogInputModel.LowLimitDefaultValue;
                    _model.HighLimit = AnalogInputModel.HighLimitDefaultValue;
                }
            }
        }

        public string Comment
        {
            get => _model.Comment;
            set => _model.Comment = value;
        }

        public string FilterAsString => _model.Filter.ToString(CultureInfo.CurrentCulture);

        public string Level0AsString => _model.Level0.ToString(CultureInfo.CurrentCulture);

        public string Level1AsString => _model.Level1.ToString(CultureInfo.CurrentCulture);

        public string LowLimitAsString => _model.LowLimit.ToString(CultureInfo.CurrentCulture);

        public string HighLimitAsString => _model.HighLimit.ToString(CultureInfo.CurrentCulture);

        public string DotValueAsString => _model.DotValue.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// HTML text of the parse errors collected by the model's device-parameter handlers.
        /// </summary>
        internal string Errors => _model.GetErrors();

        public AnalogInputPresenter(AnalogInputModel model)
        {
            _model = model;
        }

        public void ApplyFilter(string filter)
        {
            try {
                // For example, "0,5" becomes "0.5" and parses to 0.5, which is within 0.01..60.
                // "0,005" parses but fails the range check with an OverflowException, which this
                // catch does not intercept.
                var newValue = float.Parse(filter.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                FloatValueValidator.Check(newValue, 0.01f, 60f);
                _model.Filter = newValue;
            }
            catch (FormatException)
            {
                throw new FormatException(string.Format(Properties.Resources.String27, 0.01f, 60f));
            }
        }

        public void ApplyLevel0(string level0) {
            try
            {
                var newValue = float.Parse(level0.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                FloatValueValidator.Check(newValue, 1f, 8f);
                _model.Level0 = newValue;
            }
            catch (FormatException)
            {
                throw new FormatException(string.Format(Properties.Resources.String27, 1f, 8f));
            }
        }

        public void ApplyLevel1(string level1) {
            try
            {
                var newValue = float.Parse(level1.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                FloatValueValidator.Check(newValue, 2f, 9f);
                _model.Level1 = newValue;
            }
            catch (FormatException)
            {
                throw new FormatException(string.Format(Properties.Resources.String27, 2f, 9f));
            }
        }

        public void ApplyLowLimit(string lowLimit) {
            try
            {
                var newValue = float.Parse(lowLimit.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                // The upper bound is the current high limit, so the low limit can equal the high
                // limit but never exceed it. With a high limit of 1, "2" is rejected; to move both
                // limits above the old high, apply the high limit first.
                FloatValueValidator.Check(newValue, float.MinValue, _model.HighLimit);
                _model.LowLimit = newValue;
            }
            catch (FormatException)
            {
                throw new FormatException(string.Format(Properties.Resources.String27, float.MinValue, _model.HighLimit));
            }
        }

        public void ApplyHighLimit(string highLimit) {
            try
            {
                var newValue = float.Parse(highLimit.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                // Mirror of ApplyLowLimit: the lower bound is the current low limit.
                FloatValueValidator.Check(newValue, _model.LowLimit, float.MaxValue);
                _model.HighLimit = newValue;
            }
            catch (FormatException)
            {
                throw new FormatException(string.Format(Properties.Resources.String27, _model.LowLimit, float.MaxValue));
            }
        }

        public void ApplyDotValue(string dotValue) 
        {
            // Parsed with the current culture and not wrapped, so a FormatException here carries
            // the framework's message rather than the range text. The allowed range is 0..3.
            var newValue = int.Parse(dotValue);
            IntValueValidator.Check(newValue, 0, 3);
            _model.DotValue = newValue;
        }
    }
}
