/*
 * Keeps hidden node indexes per container name, stored as a batch or one at a time, and loads them
 * back by container name.
 */
using System.Collections.Generic;


namespace ElreVio.ContainersVer2Module.DomainLayer.Interfaces
{
    /// <summary>
    /// Репозиторий для скрытых параметров в контейнерах
    /// </summary>
    public interface IContainerHiddenParametersIndexesRepository
    {
        void Store(string containerName, IEnumerable<int> indexes);

        void Store(string containerName, int index);

        IEnumerable<int> LoadByContainerName(string containerName);
    }
}
