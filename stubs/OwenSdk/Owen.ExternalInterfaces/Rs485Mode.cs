// Stand-in for the IDE SDK's modes of an RS-485 interface and of the devices on it.
using System.ComponentModel;

namespace Owen.ExternalInterfaces
{
    public enum Rs485Mode
    {
        [Description("Master")]
        Master,
        [Description("Slave")]
        Slave,
        [Description("Master module")]
        Rs485MasterMode,
        [Description("Volatile")]
        VolatileInterface
    }
}
