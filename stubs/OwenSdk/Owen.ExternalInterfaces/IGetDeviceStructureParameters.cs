// Stand-in for the IDE SDK's element that gives all its device parameters, whatever their use conditions.
using System.Collections.Generic;

namespace Owen.ExternalInterfaces
{
    public interface IGetDeviceStructureParameters
    {
        IEnumerable<IParameter> GetStructureParameters(IDeviceParameterFactory parameterFactory);
    }
}
