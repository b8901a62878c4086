// Stand-in for the vendor library's description of a device: its name, whether its inputs filter, its
// inputs and outputs, its memory architecture, Modbus master support, floats and RS-485 interfaces; an
// extension module's hardware identifier and the code page.
using System.Collections.Generic;
using Owen.ProgrammableRelay.Series200;

namespace Owen.ProgrammableRelay
{
    public class DeviceDescription
    {
        public string Name { get; set; }

        public bool CanFilterInput { get; set; }

        public List<InOutDescription> InputDescriptions { get; } = new List<InOutDescription>();

        public List<InOutDescription> OutputDescriptions { get; } = new List<InOutDescription>();

        /// <summary>An extension module's hardware identifier.</summary>
        public string Dev { get; set; }

        public int CodePage { get; set; }

        public ArchitectureDescription Architecture { get; } = new ArchitectureDescription();

        public MasterModbusDescription MasterModbus { get; } = new MasterModbusDescription();

        public bool CanFloat { get; set; }

        /// <summary>The device's RS-485 interfaces, one per slot.</summary>
        public List<Rs485InterfaceDescription> Rs485Interfaces { get; } = new List<Rs485InterfaceDescription>();

        /// <summary>The device family: its display and the version of its containers.</summary>
        public DeviceFamily DeviceFamily { get; set; }
    }
}
