using System;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties
{
    /// <summary>
    /// A property of a control: its value, the default it starts with, the device type it is packed as and
    /// the validator its owner checks a new value with.
    /// </summary>
    public class BasePropertyElement : IElementProperty, IFormatterType
    {
        private readonly object _defaultValue;
        private object _value;

        public BasePropertyElement(string name, VariableType typeProperty, object defaultValue, FormatterType formatterType = FormatterType.Default)
        {
            Name = name;
            DisplayName = name;
            TypeProperty = typeProperty;
            FormatterType = formatterType;
            _defaultValue = _value = defaultValue;
        }

        public Guid Id { get; private set; } = Guid.NewGuid();

        public string Name { get; }

        public string DisplayName { get; set; }

        public VariableType TypeProperty { get; }

        public FormatterType FormatterType { get; set; }

        public IPropertyValidator PropertyValidator { get; set; }

        /// <summary>
        /// The control the property belongs to; it verifies new values.
        /// </summary>
        public IControl Owner { get; internal set; }

        public object Value
        {
            get => _value;
            set => SetValue(value, true, true);
        }

        public event EventHandler<PropertyValueEventArgs> ValueChanged;

        /// <summary>
        /// Sets the value: with convert it is first brought to the property's type and verified by the owner
        /// (a failure throws ValueConvertingException, a validator's refusal its own exception); with
        /// notifyReferences the variables it binds or unbinds are told to the references manager.
        /// </summary>
        public virtual void SetValue(object value, bool convert, bool notifyReferences)
        {
            if (convert)
            {
                value = ConvertToPropertyType(value);
                Owner?.VerifyValue(ref value, PropertyValidator);
            }

            var oldValue = _value;
            _value = value;
            OnValueSet(oldValue, value, notifyReferences);
            ValueChanged?.Invoke(this, new PropertyValueEventArgs(oldValue, value));
        }

        public virtual bool IsValueDefault() => Equals(_value, _defaultValue);

        public virtual BasePropertyElement Clone()
        {
            var clone = (BasePropertyElement)MemberwiseClone();
            clone.Id = Guid.NewGuid();
            clone.ValueChanged = null;
            return clone;
        }

        /// <summary>
        /// Tells the references manager the variables the value binds (added) or that they go with the control.
        /// </summary>
        internal virtual void SendReferences(bool added)
        {
        }

        protected virtual void OnValueSet(object oldValue, object newValue, bool notifyReferences)
        {
        }

        protected void RaiseValueChanged() => ValueChanged?.Invoke(this, new PropertyValueEventArgs(_value, _value));

        private object ConvertToPropertyType(object value)
        {
            try
            {
                if (_defaultValue is Enum && value != null && !(value is Enum))
                    return Enum.ToObject(_defaultValue.GetType(), value);
                if (FormatterType == FormatterType.Enum || !(value is IConvertible))
                    return value;
                return TypeProperty switch
                {
                    VariableType.UInt16 => Convert.ToUInt16(value),
                    VariableType.UInt32 => Convert.ToUInt32(value),
                    VariableType.Float => Convert.ToSingle(value),
                    VariableType.Byte => Convert.ToByte(value),
                    VariableType.Boolean => Convert.ToBoolean(value),
                    VariableType.String16 => Convert.ToString(value),
                    _ => value,
                };
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                throw new ValueConvertingException(e.Message, e);
            }
        }
    }
}
