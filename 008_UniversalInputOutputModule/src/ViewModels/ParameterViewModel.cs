/*
 * Wraps one ParameterModel for display and editing in a grid, exposing its name, description,
 * group and value as bindable properties and keeping the value within the descriptor's range.
 * Incoming values go through the supplied TypeConverter. They then pass a range check that parses
 * MinValue and MaxValue with the same converter, and only then reach the model and raise
 * PropertyChanged. Rejected input surfaces as InvalidOperationException, whose message the grid's
 * data-error handler shows. GetDetailsDescription builds the bold-labelled lines that the table
 * joins into the description panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using MVP;
using Owen.General;
using Owen.ProgrammableRelay;
using UniversalInputOutputModule.Helper;
using UniversalInputOutputModule.Models;
using UniversalInputOutputModule.Properties;

namespace UniversalInputOutputModule.ViewModels
{
    sealed class ParameterViewModel : BaseViewModelWithValidation
    {
        private readonly ParameterModel _model;
        /// <summary>
        /// Converts edited input and also parses the descriptor's MinValue and MaxValue strings, so
        /// one converter must handle both.
        /// </summary>
        private readonly TypeConverter _typeConverter;
        [Browsable(false)]
        public string TypeDisplayName { get; }

        internal bool IsReadOnly => this._model.ParameterDescriptor.IsReadOnly;
        [Browsable(false)]
        internal object DefaultValue
        {
            get { return this._model.DefaultValue; }
            set { this._model.DefaultValue = value; }
        }
        [Browsable(false)]
        internal TypeConverter TypeConverter => this._typeConverter;
        /// <summary>
        /// Parameters without a group name fall under the resource-provided other category.
        /// </summary>
        [Browsable(false)]
        public string GroupName => this._model.ParameterDescriptor.GroupName
                                      ?.SubString(CultureInfo.CurrentUICulture)
                                  ?? Resources.OtherCategoryName;
        [MyDisplayName("String3")]
        public string DisplayName => this._model.ParameterDescriptor.DisplayName
                                         ?.SubString(CultureInfo.CurrentUICulture)
                                     ?? string.Empty;

        [MyDisplayName("String4")]
        public object ParameterValue
        {
            get { return this._model.ParameterValue; }

            // Input whose runtime type the converter accepts is converted (with an Int32 converter
            // the string "7" becomes 7). Anything else, including null, passes through unchanged
            // to the range check.
            set
            {
                object newValue;
                try
                {
                    newValue = this._typeConverter.CanConvertFrom(value?.GetType())
                        ? this._typeConverter.ConvertFrom(value)
                        : value;
                }
                catch (Exception)
                {
                    // When the descriptor defines both bounds, every conversion failure reports
                    // the allowed range. Otherwise empty or whitespace input gets the empty-value
                    // message, and other text is echoed in the invalid-value message.
                    bool hasNoRange = string.IsNullOrEmpty(this._model.ParameterDescriptor.MinValue)
                                      || string.IsNullOrEmpty(this._model.ParameterDescriptor.MaxValue);
                    bool isValueEmpty = value == null || string.IsNullOrWhiteSpace(value.ToString());
                    string message = hasNoRange
                        ? (!isValueEmpty
                            ? string.Format(Resources.String2, value)
                            : Resources.ValueCannotBeEmpty)
                        : string.Format(Resources.FieldValueRangeBold, this._model.ParameterDescriptor.MinValue,
                            this._model.ParameterDescriptor.MaxValue);

                    throw new InvalidOperationException(message);
                }
                // An unchanged value stops here, so no range check runs and no PropertyChanged is
                // raised.
                if (Equals(this._model.ParameterValue, newValue))
                {
                    return;
                }

                // OnParameterValueChanging either returns true or throws, so a rejected value
                // leaves the model untouched and the exception propagates to the caller.
                if (!this.OnParameterValueChanging(newValue))
                {
                    return;
                }

                this._model.ParameterValue = newValue;
                OnPropertyChanged(() => ParameterValue);
            }
        }

        [MyDisplayName("String5")]
        public string Description => this._model.ParameterDescriptor.Description
                                         ?.SubString(CultureInfo.CurrentUICulture)
                                     ?? string.Empty;

        [Browsable(false)]
        internal ParameterDescriptionDependency Dependant => this._model.ParameterDescriptor.UsageDependsOn;
        [Browsable(false)]
        internal ParameterModel Model => this._model;

        /// <summary>
        /// Placeholder with a blank description and a string converter, returned where no real
        /// parameter is selected so callers need not handle null.
        /// </summary>
        static internal ParameterViewModel Empty { get; } = new ParameterViewModel(
            new ParameterModel(new ParameterDescription()), System.ComponentModel.TypeDescriptor.GetConverter(typeof(string)),string.Empty);
        public ParameterViewModel(ParameterModel model, TypeConverter typeConverter, string typeDisplayName)
        {
            this._model = model;
            this._typeConverter = typeConverter;
            TypeDisplayName = typeDisplayName;
        }

        /// <summary>
        /// Bounds are parsed on each call, and an empty bound is skipped. Example with an Int32
        /// converter, MinValue "0" and MaxValue "10": 15 compares greater than 10 and throws the
        /// range message, while 10 passes. Values that are not IComparable, such as null, are
        /// rejected outright.
        /// </summary>
        private bool OnParameterValueChanging(object newValue)
        {
            string minValue = this._model.ParameterDescriptor.MinValue;
            string maxValue = this._model.ParameterDescriptor.MaxValue;
            var min = string.IsNullOrEmpty(minValue) ? null : this._typeConverter.ConvertFrom(minValue);
            var max = string.IsNullOrEmpty(maxValue) ? null : this._typeConverter.ConvertFrom(maxValue);

            if (!(newValue is IComparable comparable))
            {
                throw new InvalidOperationException(Resources.String1);
            }

            if (min != null && comparable.CompareTo(min) < 0 || max != null && comparable.CompareTo(max) > 0)
            {
                throw new InvalidOperationException(string.Format(Resources.FieldValueRangeBold, min, max));
            }

            return true;
        }

        /// <summary>
        /// Restores the default directly, without conversion or the range check, and raises
        /// PropertyChanged even if the value did not change.
        /// </summary>
        internal void ResetValue()
        {
            this._model.ParameterValue = this._model.DefaultValue;
            OnPropertyChanged(() => ParameterValue);
        }

        /// <summary>
        /// Yields one line per piece, each with a bold label, and skips any missing piece. The
        /// range line appears only when both bounds are set, so a parameter with only a minimum
        /// shows none. TableViewModel joins these lines with &lt;br/&gt; for the rich-text label.
        /// </summary>
        internal IEnumerable<string> GetDetailsDescription()
        {
            var parameterDescription = this._model.ParameterDescriptor;
            string minValue = parameterDescription.MinValue;
            string maxValue = parameterDescription.MaxValue;
            if (!string.IsNullOrEmpty(parameterDescription.Name))
            {
                yield return $"<b>{Resources.ParameterName}</b> {parameterDescription.Name.SubString(CultureInfo.CurrentUICulture)}";
            }
            if (!string.IsNullOrEmpty(this.TypeDisplayName))
            {
                yield return $"<b>{Resources.ParameterType}</b> {this.TypeDisplayName.SubString(CultureInfo.CurrentUICulture)}";
            }
            if (!string.IsNullOrEmpty(minValue) && !string.IsNullOrEmpty(maxValue))
            {
                yield return
                    $"<b>{Resources.ParameterValuesRange}</b> {string.Format(Resources.FromToValuesRange, minValue, maxValue)}";
            }
            if (!string.IsNullOrEmpty(parameterDescription.Description))
            {
                yield return
                    $"<b>{Resources.ParameterDescription}</b> {parameterDescription.Description.SubString(CultureInfo.CurrentUICulture)}";
            }
        }
    }
}
