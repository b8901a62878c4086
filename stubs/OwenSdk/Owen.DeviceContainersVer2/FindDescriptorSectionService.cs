// Stand-in for the vendor library Owen.DeviceContainersVer2: finds the DESCRIPTOR item of the given name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Owen.DeviceContainersVer2
{
    public class FindDescriptorSectionService : IFindParameterDescriptorService
    {
        public DescriptorSection FindByOpeningAttribute(string openingAttribute, IEnumerable<DescriptionItem> descriptors)
        {
            var descriptor = descriptors.GetNodes("DESCRIPTOR").FirstOrDefault(item => item.OpeningAttributes == openingAttribute)
                ?? throw new InvalidOperationException($"No descriptor {openingAttribute}.");
            return new DescriptorSection(descriptor);
        }
    }
}
