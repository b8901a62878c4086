// Stand-in for the IDE SDK's device family: its display and the version of its containers (1: symbol
// display series, 2: graphic display containers).
using System;

namespace Owen.ProgrammableRelay
{
    [Serializable]
    public class DeviceFamily
    {
        public BaseDisplayDescriptor Display { get; set; }

        public int VersionContainers { get; set; }
    }
}
