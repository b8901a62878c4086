using System;
using System.Collections.Generic;
using System.Globalization;
using Owen.General;

namespace MasterModbus.Domain
{
    /// <summary>
    /// Modbus address of a slave device, Minimum..Maximum.
    /// </summary>
    public sealed class DeviceAddress : ValueObject<DeviceAddress>
    {
        public const int Minimum = 1;
        public const int Maximum = 247;

        public int Value { get; }

        public DeviceAddress(int value)
        {
            if (value < Minimum || value > Maximum)
            {
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }

            Value = value;
        }

        /// <summary>
        /// Compares with an address typed as text, read the way the address setters parse it.
        /// </summary>
        public bool Equals(string address) =>
            int.TryParse(address, NumberStyles.Integer, CultureInfo.CurrentCulture, out var value) && value == Value;

        public override string ToString() => Value.ToString(CultureInfo.CurrentCulture);

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return Value;
        }
    }
}
