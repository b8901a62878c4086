// Stand-in for the IDE's description of one parameter of a device container that an input or output uses.
using System;
using Owen.ExternalInterfaces;

namespace Host
{
    [Serializable]
    public sealed class ContainerParameterDescription : IContainerInputOutputParameterDescription
    {
        public string Name { get; set; }

        public int UniqueId { get; set; }

        public object DefaultValue { get; set; }

        public string PropertyName { get; set; }
    }
}
