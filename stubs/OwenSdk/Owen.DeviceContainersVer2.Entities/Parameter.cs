// Stand-in for the vendor library Owen.DeviceContainersVer2: one parameter of a container, read from its
// node, property and descriptor: its value (of ValueType; a date as UInt32 seconds), range and Modbus register.
using System;
using System.Globalization;
using Owen.DeviceContainersVer2.ValueObjects;

namespace Owen.DeviceContainersVer2.Entities
{
    public sealed class Parameter
    {
        private readonly string _minimum;
        private readonly string _maximum;

        public Parameter(int uniqueId, string name, string unit, DataType valueType, DataType displayType, object value,
            string minimum, string maximum, int stringNumber, bool readOnly, int startModbusRegister, int registerOffset)
        {
            UniqueId = uniqueId;
            Name = name;
            Unit = unit;
            ValueType = valueType;
            DisplayType = displayType;
            Value = value;
            _minimum = minimum;
            _maximum = maximum;
            StringNumber = stringNumber;
            ReadOnly = readOnly;
            StartModbusRegister = startModbusRegister;
            RegisterOffset = registerOffset;
        }

        public int UniqueId { get; }

        public string Name { get; }

        public string Unit { get; }

        public DataType ValueType { get; }

        public DataType DisplayType { get; }

        public object Value { get; set; }

        /// <summary>The string number of the first value's text (enumerations), or -1.</summary>
        public int StringNumber { get; }

        public bool ReadOnly { get; }

        public int StartModbusRegister { get; set; }

        public int RegisterOffset { get; }

        public int ModbusRegister => StartModbusRegister + RegisterOffset;

        /// <summary>The minimum as written in the descriptor, or null.</summary>
        public string GetMinimumValue() => _minimum;

        public string GetMaximumValue() => _maximum;

        public object GetTypeMinValue() => GetTypeLimit("MinValue");

        public object GetTypeMaxValue() => GetTypeLimit("MaxValue");

        /// <summary>The value as a descriptor holds it (invariant text).</summary>
        public string GetValueText() => Convert.ToString(Value, CultureInfo.InvariantCulture);

        public override string ToString() => Name;

        private object GetTypeLimit(string name)
        {
            var type = ValueType.Type == typeof(DateTime) ? typeof(uint) : ValueType.Type;
            return type.GetField(name)?.GetValue(null);
        }
    }
}
