// Stand-in for the IDE's host object that every module gets: it implements the host interfaces that the
// modules cast their host to, each answered by one of the small services beside it (Messages,
// Notifications, Device, ProjectVariables, Rs485Interfaces). To answer a new host interface, add it here
// and delegate to a service.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class ModuleHost : IModuleHost, IPasswordConteinerHost, IModuleInterfaceHost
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
            Rs485 = new Rs485Interfaces(variables, device.Description);
        }

        public Messages Messages { get; }

        public Notifications Notifications { get; }

        public Device Device { get; }

        public DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image, IWin32Window owner = null, IHyperLinkProcessor hyperLinkProcessor = null)
            => Messages.Show(text, buttons, owner);

        public void ShowNotification(string title, string message, Image image) => Notifications.Show(title, message);

        public Task<bool> IsNotPasswordProtected(CancellationToken token) => Device.Password.IsNotProtected(token);

        public Task SetNewPasswordForDevice(string newPassword, string oldPassword, CancellationToken token)
            => Device.Password.Set(newPassword, oldPassword, token);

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

        public DeviceDescription GetDeviceDescription() => Device.Description;

        public IVariableCollectionController GetVariableCollectionController() => Rs485;

        public uint GetFreeSlotNumber() => Rs485.GetFreeSlotNumber();

        public object GetInterfaceDefaultSettings() => Rs485.DefaultSettings;

        public void SetInterfaceDefaultSettings(object defaultSettings) => Rs485.DefaultSettings = defaultSettings;

        public IVariableFunctionManager GetVariableFunctionManager() => Rs485;

        public bool GetFreeModbusAddress(IRs485DeviceInfo deviceInfo, VariableType variableType, IEnumerable<StorageDescription> storages, out uint register, out uint bit)
            => Rs485.GetFreeModbusAddress(deviceInfo, variableType, storages, out register, out bit);

        public IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes, IVariableDescriptor current)
            => Variables.Select(variableTypes, current);
    }
}
