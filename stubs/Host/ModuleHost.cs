// Stand-in for the IDE's host object that every module gets: it implements the host interfaces that the
// modules cast their host to, each answered by one of the small services beside it (Messages,
// Notifications, Device, Events, ProjectVariables, DeviceModules, ParameterContainers). To answer a new
// host interface, add it here and delegate to a service.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommandProcessor;
using Nevron.UI.WinForm.Controls;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Entities;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class ModuleHost : IModuleHost, IPasswordConteinerHost, IEventAggregator, IDeviceModuleHost, ISelectVariableDescriptor,
        IVariableSource, IParametersContainerModuleHost
    {
        public ModuleHost(Messages messages, Notifications notifications, Device device)
            : this(messages, notifications, device, new ProjectVariables())
        {
        }

        public ModuleHost(Messages messages, Notifications notifications, Device device, ProjectVariables variables)
        {
            Messages = messages;
            Notifications = notifications;
            Device = device;
            Variables = variables;
            DeviceModules = new DeviceModules(device);
            ParameterContainers = new ParameterContainers(device, Events);
        }

        public Messages Messages { get; }

        public Notifications Notifications { get; }

        public Device Device { get; }

        public Events Events { get; } = new Events();

        public ProjectVariables Variables { get; }

        public DeviceModules DeviceModules { get; }

        public ParameterContainers ParameterContainers { get; }

        public DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image, IWin32Window owner = null, IHyperLinkProcessor hyperLinkProcessor = null)
            => Messages.Show(text, buttons, owner);

        public void ShowNotification(string title, string message, Image image) => Notifications.Show(title, message);

        public Task<bool> IsNotPasswordProtected(CancellationToken token) => Device.Password.IsNotProtected(token);

        public Task SetNewPasswordForDevice(string newPassword, string oldPassword, CancellationToken token)
            => Device.Password.Set(newPassword, oldPassword, token);

        public void Publish(Event @event) => Events.Publish(@event);

        public IDisposable RegisterHandler(object handler) => Events.RegisterHandler(handler);

        public DeviceDescription[] GetModuleDescriptions() => DeviceModules.Types.Select(type => type.Description).ToArray();

        public void AddDeviceModule(IModelInfo model) => DeviceModules.Add(model);

        public void RemoveDeviceModule(IModelInfo model) => DeviceModules.Remove(model);

        public INodeContainer GetDeviceModuleContainer() => DeviceModules.Node;

        public void Sort(NTreeNodeCollection nodes) => DeviceModules.Sort(nodes);

        public T GetElement<T>(Guid elementId) where T : class => DeviceModules.GetElement<T>(elementId);

        public IDisposable CreateWaitCursor() => DeviceModules.CreateWaitCursor();

        public IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes, IVariableDescriptor initialValue)
            => Variables.Select(variableTypes, initialValue);

        public IVariableDescriptor GetVariableDescriptor(Guid uniqueId) => Variables.Find(uniqueId);

        public IEnumerable<IVariableDescriptor> GetVariableDescriptors() => Variables.All;

        public DeviceDescription GetDeviceDescription() => ParameterContainers.Description;

        public DeviceDescription GetDeviceDescription(Guid deviceInstanceUId) => ParameterContainers.Description;

        public string GetLinkFileName() => ParameterContainers.GetLinkFileName();

        public IEnumerable<string> GetSupportedContainerDescriptorFileNames(Guid deviceInstanceUId) => ParameterContainers.GetDescriptorFileNames();

        public IEnumerable<IModelInfo> LoadStoreModels(Guid deviceInstanceUId) => ParameterContainers.StoreModels.ToList();

        public int CalculateStartModbusRegister(AutoParamData autoParamData, Guid deviceInstanceUId) => ParameterContainers.CalculateStartModbusRegister(autoParamData);

        public IEnumerable<IModelInfo> CreateStoreModels(IEnumerable<DescriptionNodeValueData> values, string containerName, IEnumerable<string> originallyModifiedContainerNames, Guid deviceInstanceUId)
            => ParameterContainers.CreateStoreModels(values, containerName);

        public void SaveContainerStoreModels(IEnumerable<IModelInfo> storeModels, Guid deviceInstanceUId) => ParameterContainers.Save(storeModels);

        public void OnParameterChanged(string containerName, Parameter parameter) => ParameterContainers.IsModified = true;

        /// <summary>This host under each of its interfaces, for the modules' MEF imports.</summary>
        internal CompositionBatch Exports()
        {
            var batch = new CompositionBatch();
            foreach (var type in GetType().GetInterfaces())
            {
                var metadata = new Dictionary<string, object>
                {
                    { CompositionConstants.ExportTypeIdentityMetadataName, AttributedModelServices.GetTypeIdentity(type) }
                };
                batch.AddExport(new Export(AttributedModelServices.GetContractName(type), metadata, () => this));
            }
            return batch;
        }
    }
}
