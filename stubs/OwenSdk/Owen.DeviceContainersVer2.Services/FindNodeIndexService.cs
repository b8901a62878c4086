// Stand-in for the vendor library Owen.DeviceContainersVer2: the position of the first node that uses a descriptor.
using System.Collections.Generic;
using System.Linq;

namespace Owen.DeviceContainersVer2.Services
{
    public class FindNodeIndexService
    {
        public int? FindByDescriptor(DescriptionItem descriptor, IEnumerable<DescriptionItem> containerNodes)
        {
            var index = containerNodes.ToList().FindIndex(node => node.GetPropertyValue("DESCRIPTOR") == descriptor.OpeningAttributes);
            return index < 0 ? (int?)null : index;
        }
    }
}
