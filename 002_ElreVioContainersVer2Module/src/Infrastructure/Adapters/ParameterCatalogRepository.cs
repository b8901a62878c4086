using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.ContainersVer2Module.DomainLayer;
using Owen.DeviceContainersVer2.Entities;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// Keeps the catalogs of each device in memory, in the order they were added.
    /// </summary>
    internal sealed class ParameterCatalogRepository : IParameterCatalogRepository
    {
        private readonly Dictionary<Guid, List<ParametersCatalog>> _catalogsByDevice = new Dictionary<Guid, List<ParametersCatalog>>();

        public void Add(ParametersCatalog catalog, Guid deviceInstanceUId)
        {
            // A device's list is created on its first catalog. Duplicates are kept, so adding the
            // same catalog twice lists it twice.
            if (!_catalogsByDevice.TryGetValue(deviceInstanceUId, out var catalogs))
            {
                catalogs = new List<ParametersCatalog>();
                _catalogsByDevice.Add(deviceInstanceUId, catalogs);
            }
            catalogs.Add(catalog);
        }

        public IEnumerable<ParametersCatalog> GetByDeviceInstanceUId(Guid deviceInstanceUId)
        {
            // An unknown device gives an empty sequence, not null. A known one gets the stored
            // list itself, so later Adds show through it.
            return _catalogsByDevice.TryGetValue(deviceInstanceUId, out var catalogs) ? catalogs : Enumerable.Empty<ParametersCatalog>();
        }
    }
}
