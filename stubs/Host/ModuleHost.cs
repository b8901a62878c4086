// Stand-in for the IDE's host object that every module gets: it implements the host interfaces that the
// modules cast their host to, each answered by one of the small services beside it (Messages,
// Notifications, Device, Events, LogicContext, Containers, ProjectVariables, Rs485Interfaces, DeviceModules,
// ParameterContainers). To answer a new host interface, add it here and delegate to a service.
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
using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;
using Owen.ProgrammableRelay.Types;

namespace Host
{
    public sealed class ModuleHost : IModuleHost, IPasswordConteinerHost, ICommandProcessor, IEventAggregator, IDeviceDescriptor,
        IInputOutputParameterHost, IModelDeserializable<IContainerInputOutputParameterDescription>,
        IModuleInterfaceHost, IHostContract, ILibraryController, IProjectModifier,
        IDeviceModuleHost, ISelectVariableDescriptor, IVariableSource, IParametersContainerModuleHost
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
            Logic = new LogicContext(Events);
            Rs485 = new Rs485Interfaces(variables, device.Description);
            DeviceModules = new DeviceModules(device);
            ParameterContainers = new ParameterContainers(device, Events);
            // The SDK's message box shows its messages in the IDE's message window.
            MessageBoxEx.Presenter = (text, caption, buttons, owner) => messages.Show(text, buttons, owner);
        }

        public Messages Messages { get; }

        public Notifications Notifications { get; }

        public Device Device { get; }

        public Events Events { get; } = new Events();

        public LogicContext Logic { get; }

        public DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image, IWin32Window owner = null, IHyperLinkProcessor hyperLinkProcessor = null)
            => Messages.Show(text, buttons, owner);

        public void ShowNotification(string title, string message, Image image) => Notifications.Show(title, message);

        public Task<bool> IsNotPasswordProtected(CancellationToken token) => Device.Password.IsNotProtected(token);

        public Task SetNewPasswordForDevice(string newPassword, string oldPassword, CancellationToken token)
            => Device.Password.Set(newPassword, oldPassword, token);

        public CommandResult Handle(Command command) => Logic.Handle(command);

        /// <summary>A module's event goes to the project's logic context.</summary>
        public void Publish(Event @event) => Logic.Receive(@event);

        /// <summary>A module's handler gets the events that the host's services publish.</summary>
        public IDisposable RegisterHandler(object handler) => Events.RegisterHandler(handler);

        public Containers Containers { get; } = new Containers();

        public DeviceDescription GetDeviceDescription() => Device.Description;

        public IEnumerable<IContainerInputOutputParameterDescription> GetInOutContainerParameterDescriptions(InputOutputDescription description)
            => Containers.GetParameterDescriptions(description);

        public IContainerInputOutputParameterDescription Deserialize(string data) => Containers.Deserialize(data);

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

        public ProjectVariables Variables { get; }

        public Rs485Interfaces Rs485 { get; }

        public IVariableCollectionController GetVariableCollectionController() => Rs485;

        public uint GetFreeSlotNumber() => Rs485.GetFreeSlotNumber();

        public object GetInterfaceDefaultSettings() => Rs485.DefaultSettings;

        public void SetInterfaceDefaultSettings(object defaultSettings) => Rs485.DefaultSettings = defaultSettings;

        public IVariableFunctionManager GetVariableFunctionManager() => Rs485;

        public bool GetFreeModbusAddress(IRs485DeviceInfo deviceInfo, VariableType variableType, IEnumerable<StorageDescription> storages, out uint register, out uint bit)
            => Rs485.GetFreeModbusAddress(deviceInfo, variableType, storages, out register, out bit);

        public IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes, IVariableDescriptor current)
            => Variables.Select(variableTypes, current);

        /// <summary>The IDE's side of the visualization module (the screens manager).</summary>
        public VisualizationHost Visualization => _visualization ?? (_visualization = new VisualizationHost(this));

        private VisualizationHost _visualization;

        public string DevicePackageLocation => AppDomain.CurrentDomain.BaseDirectory;

        public IVariableDescriptor EmptyVariableDescriptor => UnsetVariable.Instance;

        public object GetSourceData() => Visualization.SourceData;

        public CommandManager GetCommandManager() => Visualization.CommandManager;

        public IVariableSource GetVariableSource() => Variables;

        public IVariableDescriptor GetVariableDescriptor(Guid uniqueId) => Variables.Find(uniqueId);

        public IVariableDescriptor AddVariable(IVariableDescriptor variable) => Visualization.AddVariable(variable);

        public string PackVariablesToString(IEnumerable<IVariableDescriptor> variables) => Visualization.PackVariables(variables);

        public Task<IEnumerable<IVariableDescriptor>> UnpackVariablesFromString(string packed) => Task.FromResult(Visualization.UnpackVariables(packed));

        public IModifiedEventHandler GetModifiedEventHandler() => new ProjectModified(Visualization);

        /// <summary>The logic's events that a visualization takes (none here).</summary>
        public IEventHandler GetVariableEventHandler() => new ProjectModified(Visualization);

        public BaseCommandProcessor CreateLogicCommandProcessor(ICommandProcessor visualizationContext) => new LogicCommandProcessor(this, visualizationContext);

        public IEnumerable<Nevron.UI.WinForm.Controls.NUIDocument> GetDocumentTabs() => Visualization.Documents;

        public Nevron.UI.WinForm.Controls.NUIDocument AddContainer(Control container, string title) => Visualization.AddContainer(container, title);

        public void ActivateContainer(Nevron.UI.WinForm.Controls.NUIDocument document) => Visualization.ActivateContainer(document);

        public void RemoveContainer(Nevron.UI.WinForm.Controls.NUIDocument document) => Visualization.RemoveContainer(document);

        public void OnNameScreenChanged(string title, Nevron.UI.WinForm.Controls.NUIDocument document) => Visualization.OnNameScreenChanged(title, document);

        public void SelectPropertyElement(object element) => Visualization.SelectPropertyElement(element);

        public void SetTooltipElement(Control control, string text, string footer) => Visualization.SetTooltip(text);

        public void ResetTooltipElement() => Visualization.SetTooltip(null);

        public void SetModifiedProject() => Visualization.SetModified();

        public void UpdateUserProgram() => Visualization.SetModified();

        public void ShowWarningToUser(string text) => Messages.Show(text, MessageBoxButtons.OK);

        public void ShowErrorMessageWithDetails(Exception exception, IWin32Window owner = null)
        {
            Console.Error.WriteLine(exception);
            Messages.Show(exception.Message, MessageBoxButtons.OK, owner);
        }

        public LibraryBrowser LibraryBrowser => Visualization.LibraryBrowser;

        public DeviceModules DeviceModules { get; }

        public ParameterContainers ParameterContainers { get; }

        public DeviceDescription[] GetModuleDescriptions() => DeviceModules.Types.Select(type => type.Description).ToArray();

        public void AddDeviceModule(IModelInfo model) => DeviceModules.Add(model);

        public void RemoveDeviceModule(IModelInfo model) => DeviceModules.Remove(model);

        public INodeContainer GetDeviceModuleContainer() => DeviceModules.Node;

        public void Sort(NTreeNodeCollection nodes) => DeviceModules.Sort(nodes);

        public T GetElement<T>(Guid elementId) where T : class => DeviceModules.GetElement<T>(elementId);

        public IDisposable CreateWaitCursor() => DeviceModules.CreateWaitCursor();

        public IEnumerable<IVariableDescriptor> GetVariableDescriptors() => Variables.All;

        /// <summary>The device instance as its parameter containers describe it (where its inputs' parameters lie).</summary>
        public DeviceDescription GetDeviceDescription(Guid deviceInstanceUId) => ParameterContainers.Description;

        public string GetLinkFileName() => ParameterContainers.GetLinkFileName();

        public IEnumerable<string> GetSupportedContainerDescriptorFileNames(Guid deviceInstanceUId) => ParameterContainers.GetDescriptorFileNames();

        public IEnumerable<IModelInfo> LoadStoreModels(Guid deviceInstanceUId) => ParameterContainers.StoreModels.ToList();

        public int CalculateStartModbusRegister(AutoParamData autoParamData, Guid deviceInstanceUId) => ParameterContainers.CalculateStartModbusRegister(autoParamData);

        public IEnumerable<IModelInfo> CreateStoreModels(IEnumerable<DescriptionNodeValueData> values, string containerName, IEnumerable<string> originallyModifiedContainerNames, Guid deviceInstanceUId)
            => ParameterContainers.CreateStoreModels(values, containerName);

        public void SaveContainerStoreModels(IEnumerable<IModelInfo> storeModels, Guid deviceInstanceUId) => ParameterContainers.Save(storeModels);

        public void OnParameterChanged(string containerName, Parameter parameter) => ParameterContainers.IsModified = true;
    }
}
