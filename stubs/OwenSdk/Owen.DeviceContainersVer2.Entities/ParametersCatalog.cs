// Stand-in for the vendor library Owen.DeviceContainersVer2: a catalog of a container's parameters with
// its nested catalogs.
using System.Collections.Generic;
using System.Linq;

namespace Owen.DeviceContainersVer2.Entities
{
    public sealed class ParametersCatalog
    {
        private readonly List<Parameter> _parameters;
        private readonly List<ParametersCatalog> _nestedCatalogs;

        public ParametersCatalog(int uniqueId, IEnumerable<Parameter> parameters, IEnumerable<ParametersCatalog> nestedCatalogs, AutoParamSettings autoParamSettings, string name = null)
        {
            UniqueId = uniqueId;
            _parameters = parameters.ToList();
            _nestedCatalogs = nestedCatalogs.ToList();
            AutoParamSettings = autoParamSettings;
            Name = name;
        }

        public int UniqueId { get; }

        public string Name { get; }

        public AutoParamSettings AutoParamSettings { get; }

        public IEnumerable<Parameter> GetParameters() => _parameters;

        public IEnumerable<ParametersCatalog> GetNestedCatalogs() => _nestedCatalogs;

        public IEnumerable<ParametersCatalog> GetAllNestedCatalogs()
        {
            return _nestedCatalogs.SelectMany(catalog => new[] { catalog }.Concat(catalog.GetAllNestedCatalogs()));
        }

        public override string ToString() => Name;
    }
}
