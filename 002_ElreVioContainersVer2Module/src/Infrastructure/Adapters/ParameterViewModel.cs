using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ElreVio.ContainersVer2Module.ApplicationLayer;
using ElreVio.ContainersVer2Module.DomainLayer.Entities;
using ElreVio.ContainersVer2Module.Entities;
using ElreVio.ContainersVer2Module.Properties;
using MVP;
using Owen.DeviceContainersVer2.Entities;
using Owen.DeviceContainersVer2.ValueObjects;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.TypeConverters;
using Owen.ProgrammableRelay;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// One parameter of a catalog as a grid row: its value as text through the catalog model's
    /// converters, checked against the parameter's range before it is stored, and the variable
    /// linked to it.
    /// </summary>
    public sealed class ParameterViewModel : BaseViewModelWithValidation
    {
        private readonly Parameter _parameter;
        private readonly ParametersCatalogModel _catalogModel;
        private readonly string _containerName;
        private readonly IProgramRelayContextAdapter _programRelayContextAdapter;
        private readonly IContainerParameterUpdater _parameterUpdater;
        private readonly TypeConverter _valueConverter;
        private readonly TypeConverter _displayConverter;

        public ParameterViewModel(Parameter parameter, ParametersCatalogModel catalogModel, string containerName,
            IProgramRelayContextAdapter programRelayContextAdapter, IContainerParameterUpdater parameterUpdater)
        {
            _parameter = parameter;
            _catalogModel = catalogModel;
            _containerName = containerName;
            _programRelayContextAdapter = programRelayContextAdapter;
            _parameterUpdater = parameterUpdater;
            // The range is written in the value type; enumerations are shown by their texts.
            _valueConverter = catalogModel.GetTypeConverter(parameter.ValueType, parameter);
            _displayConverter = catalogModel.GetTypeConverter(parameter.DisplayType, parameter);
            // The setter runs ValidateValue too, so a text refused here never reaches the
            // parameter.
            AddValidator(nameof(Value), ValidateValue);
        }

        /// <summary>
        /// Example: name Speed with unit rpm shows "Speed, rpm". A null or empty unit shows the
        /// name alone.
        /// </summary>
        [DisplayName("Parameter")]
        public string UnitName => string.IsNullOrEmpty(_parameter.Unit) ? Name : $"{Name}, {_parameter.Unit}";

        public string Name => _parameter.Name;

        /// <summary>
        /// A text that does not convert or lies outside the range is refused with ArgumentException;
        /// a taken value is reported to the host.
        /// </summary>
        [DisplayName("Value")]
        public string Value
        {
            // Shown through the display converter, so an enumeration shows its text, not its
            // number.
            get => _displayConverter.ConvertToString(_parameter.Value);
            set
            {
                // A refused text throws before anything is stored, leaving both the parameter and
                // the host untouched.
                var validationResult = ValidateValue(value);
                if (!validationResult.IsValid)
                    throw new ArgumentException(validationResult.Message);
                _parameter.Value = ConvertFromText(value);
                // The host is told only after the new value is stored.
                _parameterUpdater.OnParameterChanged(_containerName, _parameter);
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// EmptyVariable.Instance when no variable is linked; setting it moves the link, a read-only
        /// parameter being read by the variable and any other written.
        /// </summary>
        [DisplayName("Variable")]
        public IVariableDescriptor BindingVariable
        {
            get => _programRelayContextAdapter.GetLinkedVariableByParameterId(_catalogModel.DeviceInstanceUId, ParameterUId) ?? EmptyVariable.Instance;
            set
            {
                // The current link is read back from the adapter each time, not cached.
                var linkedVariable = BindingVariable;
                // Setting the same descriptor does nothing: no link is removed and no change is
                // raised.
                if (ReferenceEquals(linkedVariable, value))
                    return;
                // The old link goes first, so setting null or an empty variable only unlinks.
                if (!linkedVariable.IsEmpty)
                    _programRelayContextAdapter.RemoveVariableReference(linkedVariable.UniqueId, ParameterUId);
                if (value != null && !value.IsEmpty)
                {
                    if (ReadOnly)
                        _programRelayContextAdapter.AddReadingReferenceToVariable(value.UniqueId, _catalogModel.Catalog.Name, _containerName, _parameter);
                    else
                        _programRelayContextAdapter.AddWritingReferenceToVariable(value.UniqueId, _catalogModel.Catalog.Name, _containerName, _parameter);
                }
                OnPropertyChanged(nameof(BindingVariable));
            }
        }

        public int ParameterUId => _parameter.UniqueId;

        public bool ReadOnly => _parameter.ReadOnly;

        /// <summary>
        /// Bounds are shown through the display converter, so an enumeration's bounds appear as its
        /// texts.
        /// </summary>
        public string MinValueAsString => MinValue == null ? null : _displayConverter.ConvertToString(MinValue);

        public string MaxValueAsString => MaxValue == null ? null : _displayConverter.ConvertToString(MaxValue);

        /// <summary>
        /// The kind of variable the parameter can be linked to: numbers and enumerations only.
        /// </summary>
        internal VariableType? BindingVariableType
        {
            get
            {
                // Only the value type decides. Single maps to Float and every integer type up to
                // 32 bits maps to TYPE_DI32. Anything else, such as 64-bit integers, double or
                // DateTime, gives null and cannot be linked.
                switch (Type.GetTypeCode(_parameter.ValueType.Type))
                {
                    case TypeCode.Single:
                        return VariableType.Float;
                    case TypeCode.Byte:
                    case TypeCode.SByte:
                    case TypeCode.UInt16:
                    case TypeCode.Int16:
                    case TypeCode.UInt32:
                    case TypeCode.Int32:
                        return VariableType.TYPE_DI32;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// The bound text is re-read and converted on every access, so each use of MinValue or
        /// MaxValue converts again.
        /// </summary>
        private object MinValue => _valueConverter.ConvertFromStringOrDefault(_parameter.GetMinimumValue(), _parameter.GetTypeMinValue());

        private object MaxValue => _valueConverter.ConvertFromStringOrDefault(_parameter.GetMaximumValue(), _parameter.GetTypeMaxValue());

        private bool IsEnum => _parameter.DisplayType.Type == typeof(EnumValuePointer);

        /// <summary>
        /// The texts of an enumeration's values from its minimum to its maximum; other parameters
        /// have no list.
        /// </summary>
        public IEnumerable<string> GetValueList()
        {
            if (!IsEnum)
                return Enumerable.Empty<string>();
            // Convert.ToInt32 turns a null bound into 0. Example: minimum 2 and maximum 4 give
            // three entries, string numbers StringNumber+2 through StringNumber+4. A maximum below
            // the minimum makes the count negative, and Enumerable.Range throws
            // ArgumentOutOfRangeException.
            var min = Convert.ToInt32(MinValue);
            return Enumerable.Range(min, Convert.ToInt32(MaxValue) - min + 1)
                .Select(value => _catalogModel.GetStringByNumber(_parameter.StringNumber + value));
        }

        public DataGridCellEditTypeEnum GetSupportedValueList()
        {
            if (IsEnum)
                return DataGridCellEditTypeEnum.ValueList;
            return _parameter.ValueType.Type == typeof(DateTime) ? DataGridCellEditTypeEnum.DateTime : DataGridCellEditTypeEnum.Text;
        }

        public bool IsTypeNotSupportedForBinding()
        {
            return BindingVariableType == null;
        }

        /// <summary>
        /// The register, the range and an enumeration's values, one per line.
        /// </summary>
        internal string GetAttributesText()
        {
            // The register line is always present. Range lines appear only when a bound is not
            // null.
            var lines = new List<string> { $"{Resources.ModbusRegister}: {_parameter.ModbusRegister}" };
            if (MinValueAsString != null)
                lines.Add($"{Resources.MinValue}: {MinValueAsString}");
            if (MaxValueAsString != null)
                lines.Add($"{Resources.MaxValue}: {MaxValueAsString}");
            if (IsEnum)
                lines.Add($"{Resources.Values}: {string.Join(", ", GetValueList())}");
            return string.Join(Environment.NewLine, lines);
        }

        private object ConvertFromText(string text)
        {
            var value = _displayConverter.ConvertFromString(text);
            // For an enumeration the display result is changed to the value type, so it is stored
            // and compared with the range in that type.
            return IsEnum ? Convert.ChangeType(value, _parameter.ValueType.Type) : value;
        }

        private ValidationResult ValidateValue(object text)
        {
            object value;
            try
            {
                // Any conversion failure becomes a failed result instead of an exception,
                // including a non-string argument failing the cast.
                value = ConvertFromText((string)text);
            }
            catch (Exception e)
            {
                // For an IP address the converter's own message is replaced by a fixed one.
                return new ValidationResult(false, _parameter.ValueType.MappingType == MappingTypeEnum.IpAddress ? Resources.WrongIpAddressValue : e.Message);
            }
            // A value that is not IComparable skips both range checks, because a null comparison
            // is neither below 0 nor above 0.
            var comparable = value as IComparable;
            if (MinValue != null && comparable?.CompareTo(MinValue) < 0)
                return new ValidationResult(false, $"{Resources.MinValue}: {MinValueAsString}");
            if (MaxValue != null && comparable?.CompareTo(MaxValue) > 0)
                return new ValidationResult(false, $"{Resources.MaxValue}: {MaxValueAsString}");
            return ValidationResult.Success;
        }
    }
}
