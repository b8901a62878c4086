using System;
using System.Collections.Generic;
using Owen.DeviceContainersVer2.Entities;

namespace ElreVio.ContainersVer2Module.DomainLayer
{
    /// <summary>
    /// Интерфейс репозитория каталогов параметров
    /// </summary>
    public interface IParameterCatalogRepository
    {
        /// <summary>
        /// Добавить каталог
        /// </summary>
        void Add(ParametersCatalog catalog, Guid deviceInstanceUId);

        /// <summary>
        /// Получить все каталоги по Id прибора
        /// </summary>
        IEnumerable<ParametersCatalog> GetByDeviceInstanceUId(Guid deviceInstanceUId);
    }
}
