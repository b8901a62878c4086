using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ElreVio.InterfaceRs485;
using ElreVio.InterfaceRs485.Adapters;
using ElreVio.InterfaceRs485.Details;
using ElreVio.InterfaceRs485.Helper;
using ElreVio.InterfaceRs485.Models;
using ElreVio.InterfaceRs485.Views;
using Host;
using InterfaceRs485.Views;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Xunit;

namespace ElreVio.Tests.InterfaceRs485
{
    // Each job of the RS-485 part, run from the start's window as a user runs it.
    [Collection("Host")]
    public class InterfaceRs485JobsTests : Rs485Window
    {
        /// <summary>
        /// The start makes one interface in slot 0 as master. It holds the controller itself as a
        /// slave device.
        /// </summary>
        [Fact]
        public void Join_MakesTheDefaultInterfaceWithTheControllerAsItsDevice()
        {
            Assert.Equal("RS-485", Rs485.Module.GetTypeName());
            Assert.NotNull(Rs485.Module.GetIcon());
            Assert.Equal((0, Rs485Mode.Master), (Interface.SlotNumber, Interface.Mode));
            var self = (BaseRs485DeviceModel)Interface.GetModelChildren().Single();
            Assert.Equal(("This controller", Rs485Mode.Slave), (self.Name, self.Mode));
            // Nodes read "name, address", and slots are shown counting from 1.
            Assert.Equal(new[] { "RS-485 interface 1", "This controller, 16" },
                new[] { Page.GetTreeNode(), Page.GetTreeNode().Nodes[0] }.Select(node => node.Text));
            Assert.IsType<Rs485SlaveDeviceView>(((TreeNodeEx)Page.GetTreeNode().Nodes[0]).ParamsContainer);
        }

        [Fact]
        public void AddInterface_TakesTheNextSlotUntilNoneIsLeft()
        {
            // Slot 0 holds the default interface, so this one takes slot 1, shown as interface 2.
            // A third add throws, so two slots are all there are.
            var second = Project.AddInterface();

            Assert.Equal(1, ((BaseInterfaceRs485Model)second.Model).SlotNumber);
            Assert.Equal("RS-485 interface 2", second.Container.GetTreeNode().Text);
            Assert.Throws<InvalidOperationException>(() => Project.AddInterface());
        }

        [Fact]
        public void InterfacePage_EditsTheLineSettings()
        {
            Show(Page);
            Assert.False(Find<ComboBox>(Page, "protocolCombobox").Enabled);

            // After PollDevices the interface is a slave and the controller device is gone. Only
            // then is the protocol enabled, while stop bits are locked.
            PollDevices();
            Find<ComboBox>(Page, "speedCombobox").SelectedItem = Rs485Speed.Sp19200;
            Find<ComboBox>(Page, "parityCombobox").SelectedItem = Rs485Parity.Even;

            Assert.Equal((Rs485Mode.Slave, Rs485Speed.Sp19200, Rs485Parity.Even), (Interface.Mode, Interface.Speed, Interface.Parity));
            Assert.Empty(Interface.GetModelChildren());
            Assert.True(Find<ComboBox>(Page, "protocolCombobox").Enabled);
            Assert.False(Find<ComboBox>(Page, "stopBitsCombobox").Enabled);
        }

        [Fact]
        public void InterfaceModeChange_IsCancelledWhenTheUserKeepsTheDevices()
        {
            // Answer replies to the question the mode change asks. With No the devices are kept
            // and both the mode and its combo stay Master.
            Answer = DialogResult.No;

            PollDevices();

            Assert.Equal(Rs485Mode.Master, Interface.Mode);
            Assert.Equal(Rs485Mode.Master, Find<ComboBox>(Page, "modeCombobox").SelectedItem);
            Assert.Single(Interface.GetModelChildren());
        }

        [Fact]
        public void DefaultSettings_AreTakenByTheNextInterface()
        {
            Find<ComboBox>(Page, "speedCombobox").SelectedItem = Rs485Speed.Sp38400;
            try
            {
                Click(Page, "Save as default settings");

                Assert.Equal(Rs485Speed.Sp38400, ((BaseInterfaceRs485Model)Project.AddInterface().Model).Speed);
            }
            finally
            {
                // The default is kept by the host across interfaces. It is reset here so other
                // tests don't start at 38400.
                DefaultInterfaceModelProxy.SetDefaultModel(null, Host);
            }
        }

        [Fact]
        public void Parameters_OfInterfaceAndDevicesGoToTheDeviceAndBack()
        {
            PollDevices();
            var device = Model(AddDevice());

            Project.WriteToDevice();
            // Index [0] is slot 0 for the "rS." keys. The "Mb." keys belong to the added device,
            // whose address starts at 16.
            Assert.Equal(new[] { "1", "115200", "0", "0", "8", "10", "16", "3", "100", "100" },
                new[] { "rS.Md[0]", "rS.bP[0]", "rS.Sb[0]", "rS.Pr[0]", "rS.db[0]", "rS.to[0]", "Mb.Ad[0]", "Mb.At[0]", "Mb.Pd[0]", "Mb.to[0]" }.Select(key => Device.Memory[key]));

            Device.Memory["rS.bP[0]"] = "9600";
            Device.Memory["Mb.Ad[0]"] = "20";
            // Values read back must reach both the models and the open page's speed combo.
            Assert.Equal(string.Empty, Project.ReadFromDevice());

            Assert.Equal((Rs485Speed.Sp9600, 20u), (Interface.Speed, device.Address));
            Assert.Equal(Rs485Speed.Sp9600, Find<ComboBox>(Page, "speedCombobox").SelectedItem);
        }

        [Fact]
        public void ControllerParameters_KeepTheInvertedByteOrder()
        {
            Project.WriteToDevice();
            Assert.Equal(("16", "0", "0"), (Device.Memory["rS.Ad[0]"], Device.Memory["rS.rG[0]"], Device.Memory["rS.bT[0]"]));

            // Reading "1" clears IsElderByteForward, so the stored value and the flag are
            // inverted.
            Device.Memory["rS.bT[0]"] = "1";
            Project.ReadFromDevice();
            var self = (BaseRs485DeviceModel)Interface.GetModelChildren().Single();
            Assert.False(self.IsElderByteForward);

            var byteOrder = self.GetDeviceParameters(Device).Last();
            // The last converter rewrites "0" from the model and reports the update, which gives
            // "1" again.
            byteOrder.Value = "0";
            Assert.True(self.ParameterValueConverters.Last().UpdateParameter(out _));
            Assert.Equal("1", byteOrder.Value);
        }

        [Fact]
        public void DevicePage_EditsFieldsThroughTheValidators()
        {
            PollDevices();
            var view = AddDevice();

            view.Presenter.NameDevice = "Meter";
            // 248 is refused, so the address stays 16 and the page fails validation until a valid
            // address is typed.
            view.Presenter.Address = "248";
            Assert.Equal(16u, Model(view).Address);
            Assert.False(view.ValidateData().IsValid);

            view.Presenter.Address = "20";
            Assert.Equal(("Meter", 20u), (Model(view).Name, Model(view).Address));
            Assert.True(view.ValidateData().IsValid);
            Assert.Equal("Meter, 20", view.GetTreeNode().Text);
        }

        [Fact]
        public void StatusAndPollingPickers_OfferTheTypeTheModelTakes()
        {
            PollDevices();
            var view = AddDevice();
            // Choice is the variable the picker answers with. Offered is what it listed, so the
            // asserts check that each picker offered only the type the model takes.
            Choice = "Status";

            view.Presenter.SelectStatusVariable();
            Choice = "EnablePolling";
            view.Presenter.SelectPollingVariable();

            Assert.Equal(new[] { "Status", "EnablePolling" }, Offered.Select(variable => variable.NameVariable));
            Assert.Equal(("Status", "EnablePolling"), (Model(view).StatusVariableDescriptor.NameVariable, Model(view).EnablePollingVariableDescriptor.NameVariable));
            // Picking adds a reference whose path names the interface and the device.
            Assert.Equal("RS-485 interface 1, device Device 1", Host.Variables.All[0].GetReferences().Single().GetPath());
            Assert.Contains("status Status, enable polling EnablePolling", Project.Build());
        }

        [Fact]
        public void VariablesTable_AddsReplicatesAndRemoves()
        {
            PollDevices();
            var view = AddDevice();
            Click(view, "Add variable");
            Click(view, "Add variable");
            // New variables share register 0 and take the next bit: 0, then 1.
            Assert.Equal(new[] { ("Variable1", 0u, 0u), ("Variable2", 0u, 1u) }, Variables(view).Select(v => (v.Name, v.Register, v.Bit)));

            Select(view, "Variable2");
            Replicate(view, "Copy", 3);
            // The copies of Variable2 carry on its bits as 2, 3 and 4.
            Assert.Equal(new[] { ("Copy1", 0u, 2u), ("Copy2", 0u, 3u), ("Copy3", 0u, 4u) }, Variables(view).Skip(2).Select(v => (v.Name, v.Register, v.Bit)));

            Select(view, "Copy1");
            Click(view, "Remove variable");
            Assert.Equal(new[] { "Variable1", "Variable2", "Copy2", "Copy3" }, Variables(view).Select(v => v.Name));
            Assert.Equal(4, Find<DataGridView>(view, "nDataGridView1").Rows.Count);
            // ProgramVariables skips the variables that were there before. The device's variables
            // are mirrored in the host's list, and removal takes them out of it too.
            Assert.Equal(new[] { "Variable1", "Variable2", "Copy2", "Copy3" }, Host.Variables.All.Skip(ProgramVariables).Select(v => v.NameVariable));
        }

        [Fact]
        public void VariablePanel_ChangesTheTypeAndShowsOverlaps()
        {
            var view = (Rs485BaseDeviceView)((TreeNodeEx)Page.GetTreeNode().Nodes[0]).ParamsContainer;
            Show(view);
            Click(view, "Add variable");
            Click(view, "Add variable");
            // The controller's own variables start at register 512 and take the next register, not
            // the next bit.
            Assert.Equal(new[] { (VariableType.AnalogOutput, 512u), (VariableType.AnalogOutput, 513u) }, Variables(view).Select(v => (v.Type, v.Register)));

            Select(view, "Variable1");
            var type = Find<ComboBox>(view, "typeCombobox");
            Assert.Equal(new[] { "Integer", "Float" }, type.Items.Cast<object>().Select(item => item.ToString()));
            type.SelectedIndex = 1;

            // A Float takes 2 registers, so Variable1 covers 512..513 and overlaps Variable2 at
            // 513. The rows turn khaki and the page fails validation.
            Assert.Equal((VariableType.Float, 2), (Variables(view)[0].Type, Variables(view)[0].GetRegisterCount()));
            var grid = Find<DataGridView>(view, "nDataGridView1");
            Assert.Equal("Float", grid.Rows[0].Cells[1].FormattedValue);
            Assert.All(grid.Rows.Cast<DataGridViewRow>(), row => Assert.Equal(System.Drawing.Color.Khaki, row.Cells[0].Style.BackColor));
            Assert.False(view.ValidateData().IsValid);
        }

        [Fact]
        public void RemoveDevice_TakesItOutOfTheProject()
        {
            PollDevices();
            var view = AddDevice();
            Click(view, "Add variable");

            Click(view, "Remove device");

            Assert.Empty(Interface.GetModelChildren());
            Assert.Empty(Page.GetTreeNode().Nodes);
            // Removing the device also takes its variables out of the host.
            Assert.Equal(ProgramVariables, Host.Variables.All.Count);
        }

        [Fact]
        public void Templates_AreSavedAndAddedToAnInterface()
        {
            PollDevices();
            var view = AddDevice();
            view.Presenter.NameDevice = "Meter";
            view.Presenter.Comment = "Energy meter";
            Click(view, "Add variable");
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dvtpe");
            try
            {
                view.Presenter.OnSaveAsTemplateCommand(new SaveDialog(path), new WriteDataToFileService());
                // The template is written asynchronously, so the test waits until the file has
                // content.
                WaitFor(() => File.Exists(path) && new FileInfo(path).Length > 0);

                using (var file = File.OpenRead(path))
                {
                    DeviceMetaData metaData = null;
                    // TaskScheduler.Default runs the continuation on the thread pool, not on a
                    // captured UI context.
                    new DeviceMetaDataReader().ReadFromZipStreamAsync(file).ContinueWith(read => metaData = read.Result, TaskScheduler.Default);
                    WaitFor(() => metaData != null);
                    Assert.Equal(("Meter", "Energy meter", "Variable1"), (metaData.Name, metaData.Description, metaData.Variables.Single().VariableName));
                    var metaView = metaData.CreateMetaDataView();
                    Assert.Equal("Meter", metaView.Controls.Find("nameLabel", true).Single().Text);
                }

                // The page is built with a dialog that always returns the saved file, so adding
                // from templates reads it without asking.
                var page = new InterfaceRs485Presenter(Interface, new Rs485DevicePresenterFactory(), new Interface485View(Host.Device.Description), Host,
                    new OpenDialog(path), new ReadDeviceTemplateFromFileService());
                page.OnAddDevicesFromTemplatesCommand();
                WaitFor(() => Interface.GetModelChildren().Count == 2);

                var added = (BaseRs485DeviceModel)Interface.GetModelChildren()[1];
                Assert.Equal(("Meter", "Energy meter", Rs485Mode.Master), (added.Name, added.Comment, added.Mode));
                // A device from a template gets its own UniqueId, and its variable points to that
                // new id.
                Assert.NotEqual(Model(view).UniqueId, added.UniqueId);
                var variable = (Rs485VariableModel)added.GetDeviceVariables().Single();
                Assert.Equal(("Variable1", added.UniqueId), (variable.Name, variable.DeviceUniqueId));
                // Two more variables: the first device's and the template device's.
                Assert.Equal(ProgramVariables + 2, Host.Variables.All.Count);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void VariableManager_ListsMovesAndClearsReferences()
        {
            PollDevices();
            var view = AddDevice();
            Choice = "Status";
            view.Presenter.SelectStatusVariable();
            var manager = new VariablesForm(Host.Variables);

            Choice = "EnablePolling";
            // The reference moves to the variable Choice names, and none is left on the first.
            manager.MoveReferences(Host.Variables.All[0]);
            Assert.Equal("EnablePolling", Model(view).StatusVariableDescriptor.NameVariable);
            Assert.Empty(Host.Variables.All[0].GetReferences());

            // Removing a referenced variable clears the descriptor that used it.
            manager.Remove(Host.Variables.All[1]);
            Assert.Null(Model(view).StatusVariableDescriptor);
        }

        [Fact]
        public void Project_IsSavedAndOpened()
        {
            PollDevices();
            var view = AddDevice();
            Click(view, "Add variable");
            Choice = "Status";
            view.Presenter.SelectStatusVariable();
            var path = Path.GetTempFileName();
            try
            {
                Project.Save(path);
                using (var other = new Opened(path))
                {
                    var device = (BaseRs485DeviceModel)other.Interface.GetModelChildren().Single();
                    var status = other.Host.Variables.All.Single(variable => variable.NameVariable == "Status");
                    Assert.Equal((Rs485Mode.Slave, "Device 1", "Variable1"), (other.Interface.Mode, device.Name, device.GetDeviceVariables().Single().Name));
                    // The loaded reference is the loaded variable itself, resolved on open.
                    Assert.Same(status, device.StatusVariableDescriptor);
                    Assert.Single(status.GetReferences());
                    Assert.Equal("Device 1, 16", other.Page.GetTreeNode().Nodes[0].Text);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SnapshotReferences_AreResolvedByTheirIds()
        {
            PollDevices();
            var device = Model(AddDevice());
            var start = Host.Variables.All.Single(variable => variable.NameVariable == "StartRead");
            // The snapshot refers to the device and to StartRead by id only.
            var snapshot = new Rs485VariableSnapshot(Guid.NewGuid(), "Loaded", VariableType.TYPE_BOOL, 3, 1, 2, Rs485ReadFunction.ReadCoilStatus, Rs485WriteFunction.NoFunction,
                start.UniqueId, Guid.Empty, Guid.Empty, null, device.UniqueId, true);

            Rs485VariableModel variable;
            using (var resolver = new SnapshotReferenceResolver())
            {
                variable = Rs485VariableModel.FromSnapshot(snapshot);
                // Ids are filled in here, inside the resolver's using block. A variable made there
                // is resolved by this call.
                resolver.Resolve(id => id == device.UniqueId ? device : (object)Host.Variables.Find(id));
            }

            Assert.Equal(device.UniqueId, variable.DeviceUniqueId);
            Assert.Same(start, variable.StartReadingVariableDescriptor);
            Assert.Equal("RS-485 interface 1, device Device 1, variable Loaded", start.GetReferences().Single().GetPath());
        }

        /// <summary>
        /// A second window on a saved project, with its host, interface and page made public for
        /// the asserts.
        /// </summary>
        private sealed class Opened : Rs485Window
        {
            public Opened(string path)
            {
                Project = Project.Open(path);
            }

            public new ModuleHost Host => base.Host;

            public new BaseInterfaceRs485Model Interface => base.Interface;

            public new INodeContainer Page => base.Page;
        }

        /// <summary>
        /// Answers every save dialog with the given path, so nothing is shown.
        /// </summary>
        private sealed class SaveDialog : IShowSaveFileDialog
        {
            private readonly string _path;

            public SaveDialog(string path) => _path = path;

            public string Show(string filter, string dialogBoxTitle) => _path;
        }

        /// <summary>
        /// Answers every open dialog with the one given path.
        /// </summary>
        private sealed class OpenDialog : IShowOpenFileDialog
        {
            private readonly string _path;

            public OpenDialog(string path) => _path = path;

            public string[] Show(string initialDirectoryPath, string filter, string dialogBoxTitle) => new[] { _path };
        }
    }
}
