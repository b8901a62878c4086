/*
 * Finds a node's position in a container node list, either by its VALUE property or, for
 * descriptors, by delegating to the library service of the same name.
 */
using System.Collections.Generic;
using System.Linq;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Services;
namespace ElreVio.ContainersVer2Module.DomainLayer.Services
{
    public class FindNodeIndexService : IFindNodeIndexService
    {
        public int? FindByValue(string value, IEnumerable<DescriptionItem> containerNodes)
        {
            // The first match wins, and string.Equals compares ordinally and case-sensitively; no
            // match gives -1, which is turned into null below.
            var index = containerNodes.ToList().FindIndex(item => string.Equals(item.GetPropertyValue("VALUE"), value));
            if (index != -1)
                return index;
            return null;
        }

        public int? FindByDescriptor(DescriptionItem descriptor, IEnumerable<DescriptionItem> containerNodes)
        {
            return new Owen.DeviceContainersVer2.Services.FindNodeIndexService().FindByDescriptor(descriptor, containerNodes);
        }

    }
}
