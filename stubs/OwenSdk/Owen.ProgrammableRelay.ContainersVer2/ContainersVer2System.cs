// Stand-in for the IDE SDK's family of devices with version 2 containers (graphic displays).
using System;

namespace Owen.ProgrammableRelay.ContainersVer2
{
    [Serializable]
    public class ContainersVer2System : DeviceFamily
    {
        public ContainersVer2System()
        {
            VersionContainers = 2;
        }

        public string ResourceVisualObjects { get; set; }
    }
}
