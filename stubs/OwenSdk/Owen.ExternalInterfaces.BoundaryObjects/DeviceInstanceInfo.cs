// Stand-in for the IDE SDK's description of one device of the project, with its unique id.
using System;

namespace Owen.ExternalInterfaces.BoundaryObjects
{
    public class DeviceInstanceInfo : DeviceInfo
    {
        public Guid DeviceUniqueId { get; set; }
    }
}
