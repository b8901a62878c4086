// Stand-in for the IDE SDK's description of a memory area of the device and its Modbus register blocks.
using System.Collections.Generic;
using System.Linq;

namespace Owen.ProgrammableRelay
{
    public class StorageDescription
    {
        public readonly List<AddressOutside> modbusValues;

        public StorageDescription(IEnumerable<AddressOutside> modbusValues)
        {
            this.modbusValues = modbusValues.ToList();
        }

        public StorageType StorageType { get; set; }
    }
}
