/*
 * Copies link modifiers from a linker description onto the descriptors of each container's
 * parameters, changing the container description items in place. For each container, the
 * CONTAINERS properties whose value equals that container's name give the linker names that belong
 * to it. Each link point with a matching name is resolved to a NODE_KAT node. That node's
 * DESCRIPTOR property is then found among DESCRIPTORS by opening attribute, and the modifier's
 * name and value are set on the descriptor node. Missing nodes, links or descriptors end the
 * update with InvalidOperationException.
 */
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ElreVio.ContainersVer2Module.ApplicationLayer
{
    /// <summary>
    /// Сервис обновления правильных параметров по линкам из файла *.link
    /// </summary>
    public class UpdateDescriptorValuesService
    {
        private readonly IFindParameterDescriptorService _findParameterDescriptorService;

        public UpdateDescriptorValuesService(IFindParameterDescriptorService findParameterDescriptorService)
        {
            _findParameterDescriptorService = findParameterDescriptorService;
        }

        public void UpdateByLinkerDescriptionItems(IEnumerable<DescriptionItem> linkerDescriptionItems, IEnumerable<IEnumerable<DescriptionItem>> containersDescriptionItems)
        {
            // Materialized up front because the linker items are searched again on every pass of
            // the loop below.
            containersDescriptionItems = containersDescriptionItems.ToList();

            linkerDescriptionItems = linkerDescriptionItems.ToList();

            foreach (var containerItems in containersDescriptionItems)
            {
                var containerDescriptionItemsList = containerItems.ToList();

                // Looked up per container; SingleOrDefault also throws when more than one such
                // node exists.
                var containersItem = linkerDescriptionItems.GetNodes("CONTAINERS").SingleOrDefault() ?? throw new InvalidOperationException();

                var linksItem = linkerDescriptionItems.GetNodes("LINKS").SingleOrDefault() ?? throw new InvalidOperationException();

                var linkPoints = linksItem.GetAllLinksWithModifiers();

                if (linkPoints is null)
                {
                    throw new InvalidOperationException();
                }

                var containerName = containerDescriptionItemsList.GetContainerName();

                var variableNames = containersItem.GetPropertyNamesByValue(containerName);

                // Names match with a current-culture, case-sensitive comparison.
                foreach (var linkPoint in linkPoints.Where(item => variableNames.Any(name => string.Equals(name, item.Item2.ContainerName, StringComparison.CurrentCulture))))
                {
                    // A NodeIndex of -1 marks a link that names its node by VALUE instead of by
                    // position.
                    var parameterDescriptor = linkPoint.Item2.NodeIndex == -1 ? 
                        FindNodeByNodeValue(linkPoint.Item2.Value, containerDescriptionItemsList) :
                        FindNodeByNodeIndex(linkPoint.Item2.NodeIndex, containerDescriptionItemsList);

                    var descriptorNode =
                        _findParameterDescriptorService
                        .FindByOpeningAttribute(parameterDescriptor.GetPropertyValue("DESCRIPTOR"),
                        containerDescriptionItemsList.GetNodes("DESCRIPTORS").GetItemWithChildren());

                    descriptorNode.DescriptorNode.SetPropertyValue(linkPoint.Item1.Name, linkPoint.Item1.Value);
                }
            }
        }
       
        /// <summary>
        /// Counts only NODE_KAT nodes that carry a value, so index 2 is the third such node; an
        /// index out of range throws.
        /// </summary>
        private static DescriptionItem FindNodeByNodeIndex(int nodeIndex, IEnumerable<DescriptionItem> containerDescriptionItems)
        {
            return containerDescriptionItems.GetNodes("NODE_KAT")
                .GetItemWithChildren()
                .WhereNodeContainsValue()
                .ElementAtOrDefault(nodeIndex) ?? throw new InvalidOperationException();
        }

        /// <summary>
        /// Two or more nodes with the same VALUE also throw, through SingleOrDefault.
        /// </summary>
        private static DescriptionItem FindNodeByNodeValue(string nodeValue, IEnumerable<DescriptionItem> containerDescriptionItems)
        {
            return containerDescriptionItems.GetNodes("NODE_KAT")
                .GetItemWithChildren()
                .WhereNodeContainsValue()
                .SingleOrDefault(item =>
                    string.Equals(nodeValue, item.GetPropertyValue("VALUE"), StringComparison.CurrentCulture)) ?? throw new InvalidOperationException();
        }
    }
}
