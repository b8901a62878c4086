// Stand-in for the IDE SDK's memory architecture of a device: its storages and those reachable over the network.
using System.Collections.Generic;
using System.Linq;

namespace Owen.ProgrammableRelay
{
    public class ArchitectureDescription
    {
        public List<StorageDescription> StorageDescriptions { get; } = new List<StorageDescription>();

        public IEnumerable<StorageDescription> GetNetworkDescriptions()
        {
            return StorageDescriptions.Where(item => item.StorageType == StorageType.Network);
        }
    }
}
