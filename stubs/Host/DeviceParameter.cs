// Stand-in for the IDE's device parameter: one value of the device's memory, as a model fills or reads it;
// a value set tells the model (ValueChanged) and is checked against the parameter's type (Error).
using System;
using System.ComponentModel;
using Owen.ExternalInterfaces;

namespace Host
{
    public sealed class DeviceParameter : IParameter
    {
        public DeviceParameter(string name, Type type, int index, string description, bool readOnly)
        {
            Name = name;
            Type = type;
            Index = index;
            Description = description;
            ReadOnly = readOnly;
        }

        public string Name { get; }

        public Type Type { get; }

        public int Index { get; }

        public string Description { get; }

        public bool ReadOnly { get; }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                Error = Check(value);
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool WriteOnly { get; set; }

        public string Error { get; private set; }

        public event EventHandler ValueChanged;

        public string Address => Index < 0 ? Name : Name + "[" + Index + "]";

        private string _value;

        private string Check(string value)
        {
            try
            {
                TypeDescriptor.GetConverter(Type).ConvertFromInvariantString(value);
                return string.Empty;
            }
            catch (Exception e)
            {
                return e.GetBaseException().Message;
            }
        }
    }
}
