// Stand-in for the IDE SDK's combo box items of an enum for a device: the members whose
// DeviceBrowsable attributes all let the device show them.
using System;
using System.Linq;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Attributes;

namespace Owen.ExternalInterfaces
{
    public static class DeviceDescriptionExtensions
    {
        public static object[] GetComboBoxItemsForDevice<TEnum>(this DeviceDescription deviceDescription) where TEnum : struct, Enum
        {
            return typeof(TEnum).GetFields().Where(field => field.IsLiteral)
                .Where(field => field.GetCustomAttributes(typeof(DeviceBrowsableAttribute), false)
                    .Cast<DeviceBrowsableAttribute>().All(attribute => attribute.IsBrowsable(deviceDescription)))
                .Select(field => field.GetValue(null))
                .ToArray();
        }
    }
}
