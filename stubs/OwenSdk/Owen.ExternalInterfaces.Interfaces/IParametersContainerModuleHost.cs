// Stand-in for the IDE SDK's host interface of the parameter containers of a device (descriptor and link
// files, stored user values, Modbus start register); stubs/Host implements it.
using System;
using System.Collections.Generic;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Entities;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IParametersContainerModuleHost : IDeviceDescriptor, IContainerParameterUpdater
    {
        string GetLinkFileName();

        IEnumerable<string> GetSupportedContainerDescriptorFileNames(Guid deviceInstanceUId);

        DeviceDescription GetDeviceDescription(Guid deviceInstanceUId);

        IEnumerable<IModelInfo> LoadStoreModels(Guid deviceInstanceUId);

        int CalculateStartModbusRegister(AutoParamData autoParamData, Guid deviceInstanceUId);

        IEnumerable<IModelInfo> CreateStoreModels(IEnumerable<DescriptionNodeValueData> values, string containerName, IEnumerable<string> originallyModifiedContainerNames, Guid deviceInstanceUId);

        void SaveContainerStoreModels(IEnumerable<IModelInfo> storeModels, Guid deviceInstanceUId);
    }
}
