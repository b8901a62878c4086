/*
 * Gives access to a container's nodes: those carrying a value, looked up by container name, and
 * the descriptor for a parameter id.
 */
using Owen.DeviceContainersVer2;
using System.Collections.Generic;


namespace ElreVio.ContainersVer2Module.DomainLayer.Interfaces
{
    /// <summary>
    /// Репозитоирй для элементов контейнеров
    /// </summary>
    public interface IContainerNodesRepository
    {
        IEnumerable<DescriptionItem> GetNodesWithValueByContainerName(string containerName);

        DescriptionItem GetDescriptorByParameterId(string parameterId, string containerName);
    }
}
