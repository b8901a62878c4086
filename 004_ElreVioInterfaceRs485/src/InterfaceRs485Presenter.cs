using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ElreVio.InterfaceRs485.Adapters;
using ElreVio.InterfaceRs485.Application;
using ElreVio.InterfaceRs485.Helper;
using ElreVio.InterfaceRs485.Models;
using ElreVio.InterfaceRs485.Properties;
using InterfaceRs485.Views;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;

namespace ElreVio.InterfaceRs485
{
    /// <summary>
    /// Interface settings page: the interface's tree node with a node per device below it, the
    /// settings panel and its commands (add devices, add devices from template files, save the
    /// settings as the default ones).
    /// </summary>
    internal sealed class InterfaceRs485Presenter : INodeContainer, IDisposable
    {
        /// <summary>
        /// Device parameters are numbered device index + 16 * slot, so an interface holds at most
        /// 16 devices.
        /// </summary>
        private const int MaxDeviceCount = 16;

        private readonly BaseInterfaceRs485Model _model;
        private readonly INodeContainerFactory _deviceNodeContainerFactory;
        private readonly Interface485View _view;
        private readonly IModuleInterfaceHost _host;
        private readonly IShowOpenFileDialog _showOpenFileDialog;
        private readonly IReadDeviceTemplateFromFileService _readDeviceTemplateFromFileService;
        private readonly TreeNodeEx _treeNode;
        private readonly List<NCommand> _deviceCommands = new List<NCommand>();
        private bool _showingModel;

        internal InterfaceRs485Presenter(BaseInterfaceRs485Model model,
            INodeContainerFactory deviceNodeContainerFactory,
            Interface485View view,
            IModuleInterfaceHost host,
            IShowOpenFileDialog showOpenFileDialog,
            IReadDeviceTemplateFromFileService readDeviceTemplateFromFileService)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _deviceNodeContainerFactory = deviceNodeContainerFactory ?? throw new ArgumentNullException(nameof(deviceNodeContainerFactory));
            _view = view ?? throw new ArgumentNullException(nameof(view));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _showOpenFileDialog = showOpenFileDialog;
            _readDeviceTemplateFromFileService = readDeviceTemplateFromFileService;

            // As with the device views, the tree node and the toolbar each get their own commands.
            _treeNode = new TreeNodeEx(this, GetContextMenuCommands()) { Text = _model.ToString() };
            _view.ToolBarCommands.AddRange(GetContextMenuCommands());
            _view.TopControl.Text = _model.Description;
            foreach (var device in _model.GetModelChildren())
            {
                AddDeviceNode(device);
            }

            // The view is filled before its events are followed, so filling it changes nothing.
            ShowModel();
            _view.SlotNumberChanged += (sender, args) => UpdateModel(() =>
            {
                _model.SlotNumber = _view.SlotNumber;
                UpdateTreeNodeText();
            });
            _view.ModeChanged += (sender, args) => UpdateModel(OnViewModeChanged);
            _view.ProtocolChanged += (sender, args) => UpdateModel(() => _model.Protocol = _view.Protocol);
            _view.SpeedChanged += (sender, args) => UpdateModel(() => _model.Speed = _view.Speed);
            _view.StopBitsCountChanged += (sender, args) => UpdateModel(() => _model.StopBitsCount = _view.StopBitsCount);
            _view.ParityChanged += (sender, args) => UpdateModel(() =>
            {
                _model.Parity = _view.Parity;
                // A parity leaves one stop bit only; the view shows the list that fits it.
                ShowModel();
                _model.StopBitsCount = _view.StopBitsCount;
            });
            _view.DataBitsChanged += (sender, args) => UpdateModel(() => _model.DataBits = _view.DataBits);
            _view.TimeOutChanged += (sender, args) => UpdateModel(() =>
            {
                if (uint.TryParse(_view.TimeOut, NumberStyles.None, CultureInfo.CurrentCulture, out var timeOut) && timeOut <= ushort.MaxValue)
                    _model.TimeOut = timeOut;
                else
                    ShowModel();
            });
            _view.CommentChanged += (sender, args) => UpdateModel(() => _model.Comment = _view.Comment);
            _model.ModeChanging += OnModelModeChanging;
            _model.ModeChanged += OnModelModeChanged;
            _view.Disposed += (sender, args) =>
            {
                _model.ModeChanging -= OnModelModeChanging;
                _model.ModeChanged -= OnModelModeChanged;
            };
        }

        public Control TopControl => _view.TopControl;

        public Control Content => _view;

        public void UpdateTreeNodeText()
        {
            _treeNode.Text = _model.ToString();
        }

        public void UpdateModelFromParameters(out string errorString)
        {
            var builder = new StringBuilder();
            foreach (var converter in _model.ParameterValueConverters)
            {
                if (!converter.UpdateModel(out var error))
                    builder.Append(error + Environment.NewLine);
            }

            errorString = builder.ToString();
            ShowModel();
        }

        public NTreeNode GetTreeNode()
        {
            return _treeNode;
        }

        public IModelInfo GetModelInfo()
        {
            return _model;
        }

        public ValidationResult ValidateData()
        {
            return ValidationResult.Success;
        }

        /// <summary>The page goes, and with its view the presenter stops following the model.</summary>
        public void Dispose()
        {
            _view.Dispose();
        }

        /// <summary>
        /// On a Master interface the controller itself is the one device, in Slave mode. It is
        /// added once; an interface in any other mode holds the devices that the controller polls.
        /// </summary>
        internal void AddSelfDevice()
        {
            if (_model.Mode != Rs485Mode.Master ||
                _model.GetModelChildren().OfType<BaseRs485DeviceModel>().Any(device => device.Mode == Rs485Mode.Slave))
                return;

            AddDevice(_model.CreateDeviceModel(Resources.SelfName, _deviceNodeContainerFactory), _host.GetVariableCollectionController());
        }

        internal NCommand[] GetContextMenuCommands()
        {
            var addDevice = CreateCommand(Resources.AddDevice, Resources.netDevice64, OnAddDeviceCommand);
            var addFromTemplates = CreateCommand(Resources.AddDevicesFromTemplates, Resources.save_template, OnAddDevicesFromTemplatesCommand);
            var saveAsDefault = CreateCommand(Resources.SaveAsDefaultSettings, Resources.rs485,
                () => DefaultInterfaceModelProxy.SetDefaultModel(_model, _host));
            // Devices are added only to an interface whose devices the controller polls.
            addDevice.Enabled = addFromTemplates.Enabled = _model.Mode != Rs485Mode.Master;
            _deviceCommands.Add(addDevice);
            _deviceCommands.Add(addFromTemplates);
            return new[] { addDevice, addFromTemplates, saveAsDefault };
        }

        private static NCommand CreateCommand(string text, System.Drawing.Image image, Action action)
        {
            var command = new NCommand(new NCommandProperties { Text = text }) { Properties = { ImageInfo = { Image = image } } };
            command.Click += (sender, args) => action();
            return command;
        }

        private void OnAddDeviceCommand()
        {
            var count = _model.GetModelChildren().Count;
            if (count >= MaxDeviceCount)
                return;

            AddDevice(_model.CreateDeviceModel(Resources.DeviceDefaultName + (count + 1), _deviceNodeContainerFactory), _host.GetVariableCollectionController());
            _model.IsModified = true;
        }

        /// <summary>
        /// Reads the chosen template files and adds a device for each template. References that
        /// the templates carry are resolved against this interface and its devices.
        /// </summary>
        internal async void OnAddDevicesFromTemplatesCommand()
        {
            try
            {
                var fileNames = _showOpenFileDialog.Show(null, Resources.DeviceTemplates + " (*.dvtpe)|*.dvtpe", Resources.AddDevicesFromTemplates);
                if (fileNames == null)
                    return;

                var repository = new DeviceTemplateRepository();
                repository.Deserialize(await _readDeviceTemplateFromFileService.Read(fileNames));
                using (var resolver = new SnapshotReferenceResolver())
                {
                    new AddDeviceTemplateService(repository, _deviceNodeContainerFactory, _host, _model)
                        .Add(count => count < MaxDeviceCount, AddDevice);
                    resolver.Resolve(FindModel);
                }
                _model.IsModified = true;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exception)
            {
                _host.ShowMessage(exception.Message, MessageBoxButtons.OK, OwenSystemImages.Exclamation, null, null);
            }
        }

        private object FindModel(Guid uniqueId)
        {
            return uniqueId == _model.UniqueId
                ? _model
                : _model.GetModelChildren().OfType<BaseRs485DeviceModel>().FirstOrDefault(device => device.UniqueId == uniqueId);
        }

        private void AddDevice(BaseRs485DeviceModel device, IVariableCollectionController controller)
        {
            controller.AddDeviceInfo(device);
            AddDeviceNode(device);
        }

        private void AddDeviceNode(IModelInfo device)
        {
            _treeNode.Nodes.Add(device.CreateNodeContainer(_host).GetTreeNode());
            _treeNode.Expand();
        }

        /// <summary>
        /// Devices take their mode from the interface when they are made, so they leave an
        /// interface whose mode changes; the change is cancelled unless the user agrees.
        /// </summary>
        private void OnModelModeChanging(object sender, ActionEventArgs<Rs485Mode> e)
        {
            var devices = _model.GetModelChildren().OfType<BaseRs485DeviceModel>().ToList();
            if (devices.Count == 0)
                return;

            if (_host.ShowMessage(Resources.ModeChangeRemovesDevices, MessageBoxButtons.YesNo, OwenSystemImages.Exclamation, _view, null) != DialogResult.Yes)
            {
                e.Canceled = true;
                return;
            }

            var controller = _host.GetVariableCollectionController();
            try
            {
                foreach (var device in devices)
                {
                    controller.RemoveDeviceInfo(device);
                    var node = _treeNode.Nodes.OfType<TreeNodeEx>().First(item => item.ParamsContainer.GetModelInfo() == device);
                    node.GetAllChildTreeNodes().DisposeTreeNodes();
                    node.Dispose();
                }
            }
            catch (InvalidOperationException exception)
            {
                _host.ShowMessage(exception.Message, MessageBoxButtons.OK, OwenSystemImages.Exclamation, _view, null);
                e.Canceled = true;
            }
        }

        private void OnModelModeChanged(object sender, EventArgs e)
        {
            _deviceCommands.ForEach(command => command.Enabled = _model.Mode != Rs485Mode.Master);
            AddSelfDevice();
        }

        private void OnViewModeChanged()
        {
            _model.Mode = _view.Mode;
            // The mode decides the protocols offered (and a cancelled change shows the old mode
            // again); the model takes the protocol that the view then shows.
            ShowModel();
            _model.Protocol = _view.Protocol;
        }

        /// <summary>
        /// Writes a change of the view to the model, unless the view changes because the model is
        /// being shown.
        /// </summary>
        private void UpdateModel(Action update)
        {
            if (_showingModel)
                return;

            update();
        }

        private void ShowModel()
        {
            _showingModel = true;
            try
            {
                _view.ApplySlotSettings(_host.GetDeviceDescription().Rs485Interfaces.Count, _model.SlotNumber);
                // The mode first, as it rebuilds the protocol list; the parity before the stop
                // bits, as it rebuilds the stop bit list.
                _view.Mode = _model.Mode;
                _view.Protocol = _model.Protocol;
                _view.Speed = _model.Speed;
                _view.Parity = _model.Parity;
                _view.StopBitsCount = _model.StopBitsCount;
                _view.DataBits = _model.DataBits;
                _view.TimeOut = _model.TimeOut.ToString(CultureInfo.CurrentCulture);
                _view.Comment = _model.Comment ?? string.Empty;
            }
            finally
            {
                _showingModel = false;
            }
        }
    }
}
