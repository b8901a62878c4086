// Stand-in for the IDE SDK's model of one project tree node, as the plug-in modules implement it.
using System.Collections.Generic;
using Owen.ExternalInterfaces.Interfaces;

namespace Owen.ExternalInterfaces
{
    public interface IModelInfo
    {
        bool IsModified { get; set; }

        IModelInfo ParentModelInfo { get; }

        INodeContainer CreateNodeContainer(IModuleHost host);

        IList<IModelInfo> GetModelChildren();

        IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);
    }
}
