// Stand-in for the IDE SDK's stored user values of one parameter container of a device.
using System.Collections.Generic;
using Owen.DeviceContainersVer2.ValueObjects;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IContainerModel
    {
        string ContainerName { get; }

        IEnumerable<DescriptionNodeValue> GetValues();

        IContainerModel ConcatenateNodeValues(DescriptionNodeValue descriptionNodeValue);
    }
}
