// Stand-in for the IDE's parameter containers of the device: its descriptor and .link files (in the
// Device folder beside the program), the device description that places its inputs' parameters, the
// user values stored per container, and the device's Modbus start register.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElreVio.ContainersVer2Module.DomainLayer.Entities;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Entities;
using Owen.DeviceContainersVer2.ValueObjects;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using ProgramRelayFbd.Messages.Events;

namespace Host
{
    public sealed class ParameterContainers
    {
        private readonly Device _device;
        private readonly Events _events;

        public ParameterContainers(Device device, Events events)
        {
            _device = device;
            _events = events;
            Description = new DeviceDescription
            {
                Name = device.Description.Name,
                CodePage = device.Description.CodePage,
                InputDescriptions = { new InOutDescription { VariableIndex = 0, Title = "I1", ContainerName = "io", ParameterId = 101 } }
            };
        }

        public string Folder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device");

        /// <summary>The device as its containers describe it: where its inputs' and outputs' parameters lie.</summary>
        public DeviceDescription Description { get; }

        /// <summary>The stored user values, one model per changed container.</summary>
        public List<IModelInfo> StoreModels { get; } = new List<IModelInfo>();

        public int StartRegister { get; private set; }

        /// <summary>Set when a container parameter was edited since the last save.</summary>
        public bool IsModified { get; set; }

        public string GetLinkFileName() => Path.Combine(Folder, "device.link");

        public IEnumerable<string> GetDescriptorFileNames() => Directory.GetFiles(Folder, "*.desc").OrderBy(name => name, StringComparer.Ordinal);

        /// <summary>A container's registers follow the device's start register.</summary>
        public int CalculateStartModbusRegister(AutoParamData autoParamData) => StartRegister + autoParamData.StartModbusRegister + autoParamData.ExpOffset;

        public void ChangeStartRegister(int startRegister)
        {
            StartRegister = startRegister;
            _events.Publish(new DeviceStartModbusRegisterChangedEvent(_device.Info.DeviceUniqueId));
        }

        /// <summary>A container without changed values gets no model, so saving drops its stored values.</summary>
        public IEnumerable<IModelInfo> CreateStoreModels(IEnumerable<DescriptionNodeValueData> values, string containerName)
        {
            var nodeValues = values.Select(value => new DescriptionNodeValue(value.ParameterId, value.PropertyName, value.Value)).ToList();
            if (nodeValues.Count == 0)
            {
                return Enumerable.Empty<IModelInfo>();
            }
            return new[] { new DescriptionItemStoreModel(containerName, nodeValues) };
        }

        public void Save(IEnumerable<IModelInfo> storeModels)
        {
            StoreModels.Clear();
            StoreModels.AddRange(storeModels);
            IsModified = false;
        }
    }
}
