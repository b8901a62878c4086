/*
 * Works out which node indexes of each container are hidden and stores them in the hidden-indexes
 * repository under the lowercased container name. Select first walks the linker description's
 * CONTAINERS and LINKS nodes. It resolves each link to a node index and keeps the indexes that no
 * PARAM link touches. It then adds one index per in/out parameter location, found through that
 * parameter's descriptor. The nodes repository and the index service turn values and descriptors
 * into indexes. Any link, parameter or descriptor that cannot be resolved throws
 * InvalidOperationException and stops the rest of the selection.
 */
using ElreVio.ContainersVer2Module.DomainLayer.Interfaces;
using ElreVio.ContainersVer2Module.DomainLayer.Services;
using Owen.DeviceContainersVer2;
using Owen.ProgrammableRelay.ContainersVer2;
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.ContainersVer2Module.Properties;


namespace ElreVio.ContainersVer2Module.ApplicationLayer
{   
    /// <summary>
    /// Сервис для выбора скрытых параметров
    /// </summary>
    internal class SelectHiddenParametersService
    {
        /// <summary>
        /// Receives every result; each Store call here passes a lowercased container name.
        /// </summary>
        private readonly IContainerHiddenParametersIndexesRepository _hiddenParametersIndexesRepository;
        private readonly IFindNodeIndexService _findNodeIndexService;
        private readonly IContainerNodesRepository _containerNodesRepository;

        public SelectHiddenParametersService(
            IContainerHiddenParametersIndexesRepository hiddenParametersIndexesRepository,
            IFindNodeIndexService findNodeIndexService,
            IContainerNodesRepository containerNodesRepository)
        {
            _hiddenParametersIndexesRepository = hiddenParametersIndexesRepository;
            _findNodeIndexService = findNodeIndexService;
            _containerNodesRepository = containerNodesRepository;
        }

        public void Select(
            IEnumerable<DescriptionItem> linkDescriptionItems,
            IEnumerable<ParameterLocation> inOutParameterLocations)
        {
            // Link-based indexes reach the repository before the in/out ones.
            SelectByLinkFileDescriptionItems(linkDescriptionItems);
            SelectByInOutParameterLocations(inOutParameterLocations);
        }

        private void SelectByLinkFileDescriptionItems(IEnumerable<DescriptionItem> descriptionItems)
        {
            var descriptionItemsList = descriptionItems.ToList();

            // Single throws unless there is exactly one LINKS node; the same holds for CONTAINERS
            // below.
            var linksNode = descriptionItemsList.GetNodes("LINKS").Single();

            // Each CONTAINERS property pairs a name (Item1), used to fetch its links as
            // destination and as source, with a container name (Item2). The merged links become
            // (container name, (link first item, node index)) and are grouped by the container
            // name as written, so names differing only in case are stored in separate calls under
            // the same lowercased key.
            foreach (var containerGroup in descriptionItemsList.GetNodes("CONTAINERS").Single().GetAllPropertyValues()
                         .SelectMany(containerNames => linksNode.GetContainerLinksAsDestination(containerNames.Item1)
                             .Union(linksNode.GetContainerLinksAsSource(containerNames.Item1))
                             .Select(link =>
                             {
                                 // A numeric target is the node index itself, so "12" gives 12;
                                 // any other text is looked up as a node value in that container
                                 // and throws if absent.
                                 if (!int.TryParse(link.Item2, out var index))
                                 {
                                     index = FindNodeIndexByValue(link.Item2, containerNames.Item2);
                                 }

                                 return (containerNames.Item2, (link.Item1, index));
                             })).GroupBy(result => result.Item1))
            {
                var containerName = containerGroup.Key.ToLowerInvariant();

                // Groups the container's links by node index and keeps an index only if none of
                // its links has first item PARAM, ignoring case. If index 4 has links X and PARAM
                // and index 7 only X, just 7 is stored.
                var hiddenParametersNodeIndexes = containerGroup
                    .Select(containerLink => (containerLink.Item2.Item2, containerLink.Item2.Item1))
                    .GroupBy(result => result.Item1)
                    .Where(indexGroup => !indexGroup.Any(link => string.Equals(link.Item2, "PARAM", StringComparison.InvariantCultureIgnoreCase)))
                    .Select(group => group.Key);

                _hiddenParametersIndexesRepository.Store(
                    containerName, hiddenParametersNodeIndexes.ToList());
            }
        }

        private void SelectByInOutParameterLocations(IEnumerable<ParameterLocation> inOutParameterLocations)
        {
            foreach (var parameterLocation in inOutParameterLocations)
            {
                var parameterId = parameterLocation.ParameterId.ToString();

                var descriptor = _containerNodesRepository.GetDescriptorByParameterId(parameterId,
                    parameterLocation.ContainerName);

                if (descriptor is null)
                {
                    throw new InvalidOperationException(
                        string.Format(Properties.Resources.ParameterWithIdNotFoundInContainer, parameterId,
                            parameterLocation.ContainerName));
                }

                // Value-carrying nodes are fetched again for each location, even when several
                // locations share a container.
                var descriptionItems =
                    _containerNodesRepository.GetNodesWithValueByContainerName(parameterLocation.ContainerName);

                var index = _findNodeIndexService.FindByDescriptor(
                    descriptor, descriptionItems);

                // A missing index throws before Store, after earlier locations have already been
                // passed to the repository.
                _hiddenParametersIndexesRepository.Store(
                    parameterLocation.ContainerName.ToLowerInvariant(),
                    index ?? throw new InvalidOperationException(string.Format(Properties.Resources.NodeWithDescriptorNotFoundInContainer, descriptor.OpeningAttributes,
                        parameterLocation.ContainerName)));
            }
        }

        /// <summary>
        /// Gives a non-numeric link target's position among the container's value-carrying nodes;
        /// no match throws with the value and the container name in the message.
        /// </summary>
        private int FindNodeIndexByValue(string value, string containerName)
        {
            var descriptionItems =
                _containerNodesRepository.GetNodesWithValueByContainerName(containerName);

            var nodeIndex = _findNodeIndexService.FindByValue(value, descriptionItems);

            if (!nodeIndex.HasValue)
            {
                throw new InvalidOperationException(string.Format(Properties.Resources.ParameterWithValueNotFoundInContainer, value, containerName));
            }

            return nodeIndex.Value;
        }
    }
}
