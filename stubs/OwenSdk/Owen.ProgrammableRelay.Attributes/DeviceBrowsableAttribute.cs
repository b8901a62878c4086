// Stand-in for the vendor library's mark of an enum member shown only for the device named DevValue (or, negative, for all others).
using System;

namespace Owen.ProgrammableRelay.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class DeviceBrowsableAttribute : Attribute
    {
        public string DevValue { get; set; }

        public bool IsNegative { get; set; }

        public bool IsBrowsable(DeviceDescription deviceDescription)
        {
            return (deviceDescription.Name == DevValue) != IsNegative;
        }
    }
}
