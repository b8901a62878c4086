// Stand-in for the vendor library Owen.DeviceContainersVer2: a descriptor found in a DESCRIPTORS section.
namespace Owen.DeviceContainersVer2
{
    public sealed class DescriptorSection
    {
        public DescriptorSection(DescriptionItem descriptorNode)
        {
            DescriptorNode = descriptorNode;
        }

        public DescriptionItem DescriptorNode { get; }
    }
}
