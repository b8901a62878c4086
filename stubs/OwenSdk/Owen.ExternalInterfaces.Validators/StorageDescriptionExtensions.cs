// Stand-in for the IDE SDK's register blocks (first register, number) of a device's storages.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Validators
{
    public static class StorageDescriptionExtensions
    {
        public static IEnumerable<(uint Start, uint Count)> GetModbusRegisterRanges(this IEnumerable<StorageDescription> storages)
        {
            return storages.SelectMany(storage => storage.modbusValues)
                .Select(block => (uint.Parse(block.AddressRegister, CultureInfo.InvariantCulture), (uint)block.Count));
        }
    }
}
