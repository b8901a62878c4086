// Stand-in for the model of a part whose own model is not here (017's password page): it hands the host
// to the part's node container factory and has no children and no device parameters.
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace Host
{
    public sealed class FactoryModel : IModelInfo
    {
        private readonly INodeContainerFactory _factory;

        public FactoryModel(INodeContainerFactory factory)
        {
            _factory = factory;
        }

        public bool IsModified { get; set; }

        public IModelInfo ParentModelInfo => null;

        public INodeContainer CreateNodeContainer(IModuleHost host) => _factory.CreateNodeContainer(this, host);

        public IList<IModelInfo> GetModelChildren() => new List<IModelInfo>();

        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory) => Enumerable.Empty<IParameter>();
    }
}
