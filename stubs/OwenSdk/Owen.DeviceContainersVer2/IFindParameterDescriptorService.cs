// Stand-in for the vendor library Owen.DeviceContainersVer2: finds a parameter's descriptor by its name.
using System.Collections.Generic;

namespace Owen.DeviceContainersVer2
{
    public interface IFindParameterDescriptorService
    {
        DescriptorSection FindByOpeningAttribute(string openingAttribute, IEnumerable<DescriptionItem> descriptors);
    }
}
