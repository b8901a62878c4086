// Stand-in for the IDE's device containers (the container module's store): the parameter descriptions of the
// container-described inputs and outputs, the values written back to the store, and the descriptions read back
// from their saved JSON.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Host
{
    public sealed class Containers : IUpdateStoreModelService
    {
        public const string UniversalInput = "UI";
        public const int ModeId = 101;

        private readonly Dictionary<string, ContainerParameterDescription[]> _descriptions = new Dictionary<string, ContainerParameterDescription[]>
        {
            [UniversalInput] = new[]
            {
                // The mode has no default: the element takes it from its pin type.
                new ContainerParameterDescription { Name = "Input mode", UniqueId = ModeId, PropertyName = "Mode" },
                new ContainerParameterDescription { Name = "Filter", UniqueId = 102, PropertyName = "Filter", DefaultValue = "10" }
            }
        };

        /// <summary>The values written to the store, by container, parameter id and property name.</summary>
        public Dictionary<(string, int, string), object> Values { get; } = new Dictionary<(string, int, string), object>();

        public IEnumerable<IContainerInputOutputParameterDescription> GetParameterDescriptions(InputOutputDescription description)
        {
            return _descriptions[description.ContainerName].ToList();
        }

        public IContainerInputOutputParameterDescription Deserialize(string data)
        {
            return JsonSerializer.Deserialize<ContainerParameterDescription>(data);
        }

        public void Update(string containerName, int uniqueId, string propertyName, object value)
        {
            Values[(containerName, uniqueId, propertyName)] = value;
        }
    }
}
