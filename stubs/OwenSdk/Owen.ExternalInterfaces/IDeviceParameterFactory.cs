// Stand-in for the IDE SDK's maker of device parameters, handed to a model by the host.
using System;

namespace Owen.ExternalInterfaces
{
    public interface IDeviceParameterFactory
    {
        IParameter Create(string name, Type type, int index, string description = null, bool readOnly = false);
    }
}
