// Stand-in for the IDE SDK's description of the device the project is made for.
using System.Collections.Generic;
using Owen.ProgrammableRelay.Series200;

namespace Owen.ProgrammableRelay
{
    public class DeviceDescription
    {
        public ArchitectureDescription Architecture { get; } = new ArchitectureDescription();

        public MasterModbusDescription MasterModbus { get; } = new MasterModbusDescription();

        public bool CanFloat { get; set; }

        /// <summary>The device's RS-485 interfaces, one per slot.</summary>
        public List<Rs485InterfaceDescription> Rs485Interfaces { get; } = new List<Rs485InterfaceDescription>();
    }
}
