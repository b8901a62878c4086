/*
 * Finds a node's position among container nodes, by node value or by descriptor; callers in this
 * module treat a null result as not found.
 */
using Owen.DeviceContainersVer2;
using System.Collections.Generic;


namespace ElreVio.ContainersVer2Module.DomainLayer.Services
{
    /// <summary>
    /// Сервис поиска индекса по значению
    /// </summary>
    public interface IFindNodeIndexService
    {
        int? FindByValue(string value, IEnumerable<DescriptionItem> containerNodes);

        int? FindByDescriptor(DescriptionItem descriptor, IEnumerable<DescriptionItem> containerNodes);
    }
}
