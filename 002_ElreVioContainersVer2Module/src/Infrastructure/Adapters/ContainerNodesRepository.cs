/*
 * Caches the description item sequences of several containers, keyed by the name that
 * GetContainerName reads from each sequence. Lookups by an unknown container name return an empty
 * sequence or null and never throw.
 */
using ElreVio.ContainersVer2Module.DomainLayer.Interfaces;
using Owen.DeviceContainersVer2;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// Provides access to the actual source of information about the current work with containers.
    /// </summary>
    public class ContainerNodesRepository : IContainerNodesRepository
    {
        private readonly Dictionary<string, IEnumerable<DescriptionItem>> _containerNodes;

        public ContainerNodesRepository(IEnumerable<IEnumerable<DescriptionItem>> containersNodes)
        {
            _containerNodes = new Dictionary<string, IEnumerable<DescriptionItem>>();
            foreach (IEnumerable<DescriptionItem> containerNote in containersNodes)
            {
                // Materializes each sequence once, so the name and the stored nodes come from the
                // same items.
                List<DescriptionItem> cachedNodes = containerNote.ToList();
                // Dictionary.Add throws ArgumentException if two sequences resolve to the same
                // container name.
                _containerNodes.Add(cachedNodes.GetContainerName(), cachedNodes);
            }
        }

        public IEnumerable<DescriptionItem> GetNodesWithValueByContainerName(string containerName)
        {
            if (!_containerNodes.TryGetValue(containerName, out IEnumerable<DescriptionItem> findDescription))
            {
                return Enumerable.Empty<DescriptionItem>();
            }

            // Result comes from the GetItemWithChildren and WhereNodeContainsValue helpers applied
            // to the cached nodes.
            return findDescription.GetItemWithChildren().WhereNodeContainsValue();
        }

        public DescriptionItem GetDescriptorByParameterId(string parameterId, string containerName)
        {
            if (!_containerNodes.TryGetValue(containerName, out IEnumerable<DescriptionItem> findDescription))
            {
                return null;
            }

            // Only the first DESCRIPTORS node is searched. Any further ones are ignored.
            DescriptionItem descriptions = findDescription.GetNodes("DESCRIPTORS").FirstOrDefault();

            if (descriptions == null)
            {
                return null;
            }

            // Matching is ordinal and case-sensitive. SingleOrDefault returns null on no match and
            // throws InvalidOperationException if more than one descriptor carries the same id.
            return descriptions.Children.GetNodes("DESCRIPTOR")
                    .SingleOrDefault(item => string.Equals(item.GetPropertyValue("M0x0d"), parameterId, System.StringComparison.Ordinal));
        }
    }
}
