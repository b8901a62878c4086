// Stand-in for the IDE SDK's extension module model as the IDE reads it: its module and slot, and the
// diagram elements of its inputs and outputs.
using System;
using System.Collections.Generic;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IDeviceModuleModelInfo
    {
        string Name { get; }

        string HardwareDev { get; }

        uint SlotNumber { get; set; }

        List<Guid> InputIdentificators { get; }

        List<Guid> OutputIdentificators { get; }
    }
}
