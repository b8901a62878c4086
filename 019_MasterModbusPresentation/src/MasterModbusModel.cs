using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace MasterModbus.Presentation;

/// <summary>
/// The project model of the master's branch. Its devices are kept by the host (through the master's
/// commands), so it has no children or device parameters of its own.
/// </summary>
internal sealed class MasterModbusModel : IModelInfo
{
    public bool IsModified { get; set; }

    public IModelInfo ParentModelInfo => null;

    public INodeContainer CreateNodeContainer(IModuleHost host) => null;

    public IList<IModelInfo> GetModelChildren() => new List<IModelInfo>();

    public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory) => Enumerable.Empty<IParameter>();
}
