using System;
using System.Linq;
using Host;
using MasterModbus.Messages;
using MasterModbus.Messages.Events;
using MasterModbus.Presentation.Adapters;
using MasterModbus.Presentation.Views;
using Owen.ExternalInterfaces;
using Xunit;

namespace ElreVio.Tests.MasterModbusMain
{
    // The Modbus master as the start joins it: its branch, devices, variables and what the host sees of them.
    [Collection("Host")]
    public class MasterModuleTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with a new window and
        /// host and no devices.
        /// </summary>
        private readonly MasterWindow _window = new MasterWindow();

        public void Dispose() => _window.Dispose();

        private void AddVariable() => _window.Toolbar("Add variable");

        /// <summary>
        /// This reads the variable as the host holds it, not the editor's view model.
        /// </summary>
        private ModbusVariable Hosted(string name) => _window.Logic.Variables.Single(v => v.Name == name);

        [Fact]
        public void Devices_AreAddedEditedAndRemovedFromTheMasterBranch()
        {
            Assert.Equal("Master Modbus (RTU, TCP/IP)", _window.Root.Text);
            Assert.IsType<RootView>(_window.Root.ParamsContainer.Content);
            var first = _window.AddDevice();
            var second = _window.AddDevice();
            // New devices are numbered in order, in both name and address.
            Assert.Equal(new[] { ("Device 1", 1), ("Device 2", 2) }, _window.Logic.Devices.Select(d => (d.Name, d.Address)));

            _window.Show(second);
            // Type writes through the binding, so the node text and the host's device follow at
            // once.
            _window.Type("nTextBox1", "Pump");
            _window.Type("nTextBox4", "7");
            Assert.Equal("Pump", second.Text);
            Assert.Equal(("Pump", 7), (_window.Logic.Devices[1].Name, _window.Logic.Devices[1].Address));

            // Index 2 is the Ethernet interface: only TCP/IP is offered and the IP and port fields
            // appear.
            _window.Choose("nComboBox1", 2);
            _window.Type("nTextBox3", "10.0.0.5");
            _window.Type("nTextBox2", "503");
            Assert.True(_window.Device.AreEthernetItemsVisible);
            Assert.Equal(new[] { "TCP/IP" }, _window.Device.ProtocolItems);
            var moved = _window.Logic.Devices[1];
            Assert.Equal(("ETH", ModbusProtocol.TcpIp, "10.0.0.5", 503u), (moved.InterfaceName, moved.Protocol, moved.IpAddress.ToString(), moved.Port));

            _window.Click(first);
            AddVariable();
            // Command 0 of a device node removes it. The variable added to it goes with it, as the
            // single variable below shows.
            _window.Command(first, 0);
            Assert.Equal(new[] { "Pump" }, _window.Root.Nodes.Cast<TreeNodeEx>().Select(n => n.Text));
            Assert.Equal(new[] { "Pump" }, _window.Logic.Devices.Select(d => d.Name));
            _window.Show(second);
            // Removing one device must not dispose the page of the device that remains.
            Assert.False(_window.Page.TopControl.IsDisposed || _window.Page.Content.IsDisposed);
            AddVariable();
            Assert.Equal("Variable 1", _window.Logic.Variables.Single().Name);
            // The freed name and address are taken again: Device 1 at address 1.
            Assert.Equal("Device 1", _window.AddDevice().Text);
            Assert.Equal(1, _window.Logic.Devices.Last().Address);
        }

        [Fact]
        public void DevicePage_ShowsWhyASettingIsRefusedAndTheDeviceKeepsItsValue()
        {
            _window.AddDevice();
            _window.Show(_window.AddDevice());

            // 0 is below the range 1..247.
            _window.Type("nTextBox4", "0");
            Assert.Equal("The device address must be a whole number in the range 1..247.", _window.Device["Address"]);
            // Address 1 clashes with Device 1. Attempt count 0, timeout "x" and a blank name are
            // refused too. The device keeps all its old values, so the page check still names it
            // Device 2.
            _window.Type("nTextBox4", "1");
            _window.Type("nTextBox6", "0");
            _window.Type("nTextBox5", "x");
            Assert.Equal("Device Device 2 has invalid parameters.", _window.Page.ValidateData().Message);
            _window.Type("nTextBox1", " ");

            Assert.Equal("Device Device 1 already has this address.", _window.Device["Address"]);
            Assert.Equal("The attempt count must be in the range 1..10 inclusive.", _window.Device["AttemptCount"]);
            Assert.Equal("The response timeout must be in the range 10..60000 ms inclusive.", _window.Device["ResponseTimeout"]);
            Assert.Equal("The device name must not be empty or only spaces.", _window.Device["DeviceName"]);
            var device = _window.Logic.Devices[1];
            Assert.Equal(("Device 2", 2, 3, 1000), (device.Name, device.Address, device.AttemptCount, device.ResponseTimeout));
        }

        [Fact]
        public void Devices_GoToTheFirstFreeAddressOfTheirLinkAndMoveOnlyToALinkWithRoomAndNoDeviceAtTheirAddress()
        {
            // Each link now holds at most two devices. Open joins the parts again, so the changed
            // description takes effect.
            _window.Logic.DeviceDescription = _window.Logic.DeviceDescription.Replace("\"MaxDeviceCount\":16", "\"MaxDeviceCount\":2");
            _window.Open();
            var first = _window.AddDevice();
            var second = _window.AddDevice();
            _window.AddDevice();
            // COM1 is full, so the third device goes to COM2 and takes the first free address
            // there, 1.
            Assert.Equal(("Device 3", "COM2", 1), (_window.Logic.Devices[2].Name, _window.Logic.Devices[2].InterfaceName, _window.Logic.Devices[2].Address));

            _window.Show(first);
            // The first device has address 1, which Device 3 already holds on COM2.
            _window.Choose("nComboBox1", 1);
            Assert.Equal("Interface RS-485 2 already has device Device 3 with address 1.", _window.Device["InterfacesSelectedIndex"]);
            // The fourth device fills COM2. After that, the move is refused for lack of room, and
            // no device changes its link.
            _window.AddDevice();
            _window.Show(second);
            _window.Choose("nComboBox1", 1);

            Assert.Equal("The interface is busy.", _window.Device["InterfacesSelectedIndex"]);
            Assert.Equal(new[] { "COM1", "COM1", "COM2", "COM2" }, _window.Logic.Devices.Select(d => d.InterfaceName));
        }

        [Fact]
        public void EthernetDevices_ClashOnlyOnTheSameAddressIpAddressAndPort()
        {
            var first = _window.AddDevice();
            var second = _window.AddDevice();
            _window.Show(first);
            _window.Choose("nComboBox1", 2);
            _window.Type("nTextBox3", "10.0.0.1");
            _window.Show(second);
            _window.Choose("nComboBox1", 2);
            // 300 lies outside 0..255.
            _window.Type("nTextBox3", "300.1.1.1");
            Assert.Equal("The IP address must be four numbers in the range 0..255 separated by dots.", _window.Device["IpAddress"]);
            _window.Type("nTextBox3", "10.0.0.1");
            _window.Type("nTextBox2", "503");
            _window.Type("nTextBox4", "1");

            _window.Type("nTextBox2", "502");

            Assert.Equal("Device Device 1 already has this address, IP address and port.", _window.Device["Port"]);
            var device = _window.Logic.Devices[1];
            Assert.Equal(("10.0.0.1", 1, 503u), (device.IpAddress.ToString(), device.Address, device.Port));
        }

        [Fact]
        public void VariableEditor_ChangesTheLayoutOfAVariable()
        {
            _window.Show(_window.AddDevice());
            AddVariable();
            AddVariable();
            _window.Type("registerTextBox", "10");
            // Index 1 gives the variable two registers. The new row is 1, and function 0x03 shows
            // in column 4.
            _window.Choose("registerCountComboBox", 1);
            Assert.Equal(("10", "0x03"), (_window.Cell(1, 2), _window.Cell(1, 4)));

            // Index 0 is the Bit type, which offers only the bit functions listed below.
            _window.Choose("typeComboBox", 0);
            Assert.Equal(new[] { "0x01", "0x02", "0x05", "0x0F" }, _window.Variable.FunctionValues);
            _window.Type("bitTextBox", "5");
            _window.Choose("functionComboBox", 2);

            var hosted = Hosted("Variable 2");
            // Choosing Bit has also cut the register count to 1.
            Assert.Equal((VariableType.Boolean, 10u, 1, 5u, ModbusFunction.OxO5),
                (hosted.Type, hosted.Register, hosted.RegisterCount, hosted.Bit, hosted.Function));
            Assert.Equal(new[] { "Variable 2", "Bit", "10", "5", "0x05" }, Enumerable.Range(0, 5).Select(c => _window.Cell(1, c)));
            Assert.True(_window.Variable.ByChangingVisible);
            Assert.Equal("Period (ms):", _window.Variable.PeriodLabelText);

            // Index 2 is Float, which takes two registers and goes back to 0x03.
            _window.Choose("typeComboBox", 2);
            Assert.Equal((VariableType.Float, 2, ModbusFunction.OxO3), (hosted.Type, hosted.RegisterCount, hosted.Function));

            _window.Toolbar("Remove variable");
            Assert.Equal(new[] { "Variable 1" }, _window.Logic.Variables.Select(v => v.Name));
            Assert.Equal(1, _window.Table.Rows.Count);
        }

        [Fact]
        public void VariableEditor_ChangesNameCommentPeriodAndCommandAndTellsTheHost()
        {
            _window.Show(_window.AddDevice());
            AddVariable();
            _window.Choose("typeComboBox", 0);
            _window.Type("nameTextBox", "Start");
            AddVariable();
            // Pick answers the choice of a command variable, here with Start's id.
            _window.Logic.Pick = (candidates, current) => candidates.Single(v => v.Name == "Start").UniqueId;

            _window.Type("nameTextBox", "Motor");
            _window.Type("commentTextBox", "Main drive");
            _window.Type("periodComboBox", "500");
            _window.Find<System.Windows.Forms.Button>("selectVariableAsCommandButton").PerformClick();
            Assert.Equal("Start", _window.Variable.VariableNameAsCommand);
            // A null answer leaves the command variable as it was and sends no event.
            _window.Logic.Pick = (candidates, current) => null;
            _window.Find<System.Windows.Forms.Button>("selectVariableAsCommandButton").PerformClick();
            // "Disabled" is stored as period -1.
            _window.Type("periodComboBox", "Disabled");

            var hosted = Hosted("Motor");
            Assert.Equal(("Main drive", -1, Hosted("Start").UniqueId), (hosted.Comment, hosted.Period, hosted.VariableAsCommand));
            Assert.Equal(new[] { "Motor", "Disabled", "Main drive" }, new[] { 0, 5, 6 }.Select(c => _window.Cell(1, c)));
            var received = _window.Logic.Received.Where(e => !(e is VariableNameChangedEvent)).Select(e => e.GetType().Name);
            // Name changes are left out. Each other edit sends one event, in the order it was
            // made.
            Assert.Equal(new[] { "VariableCommentChangedEvent", "VariablePollingPeriodChangedEvent", "VariableAsCommandChangedEvent", "VariablePollingPeriodChangedEvent" }, received);

            _window.Select(0);
            _window.Toolbar("Remove variable");
            // Removing Start (row 0) clears Motor's reference to it.
            Assert.Equal(Guid.Empty, hosted.VariableAsCommand);
            Assert.Equal("Not selected", _window.Variable.VariableNameAsCommand);
        }

        [Theory]
        [InlineData("registerTextBox", "abc", "Register", "The register must be in the range 0..65535.")]
        [InlineData("registerTextBox", "70000", "Register", "The register must be in the range 0..65535.")]
        [InlineData("bitTextBox", "16", "Bit", "The bit must be in the range 0..15.")]
        [InlineData("nameTextBox", "", "Name", "Invalid variable name.")]
        [InlineData("nameTextBox", "Variable 1", "Name", "This variable name is already used.")]
        public void EditChain_ShowsWhyAnEditIsRefusedAndTheVariableKeepsItsValue(string field, string text, string property, string message)
        {
            _window.Show(_window.AddDevice());
            AddVariable();
            AddVariable();
            // The bit field only takes part for the Bit type, so that type is chosen first.
            if (field == "bitTextBox")
            {
                _window.Choose("typeComboBox", 0);
            }

            _window.Type(field, text);

            // A refused edit shows its reason at the property and leaves the typed text in the
            // field. The host's variable keeps register 0 and bit 0, and the page check names the
            // variable by its UniqueId.
            Assert.Equal(message, _window.Variable[property]);
            Assert.Equal(text, _window.Find<System.Windows.Forms.Control>(field).Text);
            var hosted = Hosted("Variable 2");
            Assert.Equal((0u, 0u), (hosted.Register, hosted.Bit));
            Assert.Equal(hosted.UniqueId, Assert.IsType<VariableValidatingResult>(_window.Page.ValidateData()).VariableUniqueId);
        }

        [Fact]
        public void EditChain_ATypeWhoseRangeTheRegisterLeavesIsShownAtTheRegister()
        {
            _window.Show(_window.AddDevice());
            AddVariable();
            _window.Type("registerTextBox", "5000");

            // Bit narrows the register range to 0..4095, which 5000 leaves. The type change is
            // refused and reported at the register, so the variable stays Long.
            _window.Choose("typeComboBox", 0);

            Assert.Equal("The register must be in the range 0..4095.", _window.Variable["Register"]);
            Assert.Equal((VariableType.Long, 5000u), (Hosted("Variable 1").Type, Hosted("Variable 1").Register));
        }

        [Fact]
        public void EditChain_AFloatOnOneRegisterIsShownAtTheCountWithTheFloatsRange()
        {
            _window.Show(_window.AddDevice());
            AddVariable();
            _window.Choose("registerCountComboBox", 1);
            _window.Choose("typeComboBox", 2);

            // A Float needs two registers, so going back to one is refused and reported at the
            // count. The range given is the Float's. A valid register then clears the register's
            // message.
            _window.Choose("registerCountComboBox", 0);

            Assert.Equal("The register must be in the range 0..65534.", _window.Variable["RegisterCountSelectedIndex"]);
            Assert.Equal((VariableType.Float, 2), (Hosted("Variable 1").Type, Hosted("Variable 1").RegisterCount));
            _window.Type("registerTextBox", "5");
            Assert.Equal("", _window.Variable["Register"]);
        }

        [Fact]
        public void Overlap_MarksTheOtherVariableAndFailsTheDeviceCheck()
        {
            _window.Show(_window.AddDevice());
            AddVariable();
            _window.Choose("registerCountComboBox", 1);
            AddVariable();

            // Variable 1 covers registers 0 and 1, so register 1 overlaps it. The edit is refused
            // and Variable 2 stays at 0.
            _window.Type("registerTextBox", "1");

            Assert.Equal("The registers overlap those of Variable 1.", _window.Variable["Register"]);
            Assert.Equal(new[] { "Variable 1" }, ((MVP.IBindableView<SlaveDeviceViewModel>)_window.Page.Content).DeviceViewModel.IntersectedVariables.Select(v => v.Name));
            Assert.Equal("Variable Variable 2 has invalid parameters.", _window.Page.ValidateData().Message);
            Assert.Equal(0u, Hosted("Variable 2").Register);
        }

        [Fact]
        public void RemoteEdits_ReachTheMasterFromTheStartAndAnOutOfRangeOneIsRefused()
        {
            _window.Show(_window.AddDevice());
            AddVariable();
            // Open joins the master again from the host's data. IsModified is cleared so the check
            // below shows that the edits set it.
            _window.Open();
            var hosted = _window.Logic.Variables.Single();
            var device = ((TreeNodeEx)_window.Root.FirstNode).ParamsContainer.GetModelInfo();
            device.IsModified = false;

            hosted.Name = "Level";
            _window.Logic.SendEdit(hosted, nameof(ModbusVariable.Name));
            hosted.Type = VariableType.Float;
            hosted.Register = 100;
            hosted.RegisterCount = 2;
            // Type, register and count change together but are sent as one Register edit.
            _window.Logic.SendEdit(hosted, nameof(ModbusVariable.Register));
            hosted.Register = 70000;
            // 70000 lies outside 0..65535, and a bit does not fit a Float. Both are refused by an
            // exception.
            Assert.Throws<InvalidOperationException>(() => _window.Logic.SendEdit(hosted, nameof(ModbusVariable.Register)));
            hosted.Register = 100;
            hosted.Bit = 1;
            Assert.Throws<InvalidOperationException>(() => _window.Logic.SendEdit(hosted, nameof(ModbusVariable.Bit)));
            Assert.True(device.IsModified);

            _window.Show((TreeNodeEx)_window.Root.FirstNode);
            Assert.Equal(new[] { "Level", "Float", "100" }, Enumerable.Range(0, 3).Select(c => _window.Cell(0, c)));
            Assert.Equal("Level", _window.Variable.Name);
        }

        [Fact]
        public void RemoteFunctionThatTheTypeDoesNotOffer_LeavesTheVariableEditable()
        {
            _window.Show(_window.AddDevice());
            AddVariable();
            var hosted = _window.Logic.Variables.Single();
            hosted.Function = ModbusFunction.OxO5;
            _window.Logic.SendEdit(hosted, nameof(ModbusVariable.Function));
            // 0x05 is not among the type's functions, so nothing is selected.
            Assert.Equal(-1, _window.Variable.FunctionSelectedIndex);

            // Other edits still take while the undefined function is reported.
            _window.Type("registerTextBox", "20");

            Assert.Equal("The Modbus function is not defined.", _window.Variable["FunctionSelectedIndex"]);
            Assert.Equal("20", _window.Variable.Register);
        }

        [Fact]
        public void StoredDevices_AreLoadedWhenTheProjectOpens()
        {
            _window.AddDevice();
            var device = _window.AddDevice();
            _window.Show(device);
            _window.Type("nTextBox1", "Pump");
            _window.Check("nCheckBox2", true);
            AddVariable();
            _window.Type("registerTextBox", "40");
            Assert.Equal((true, false), (_window.Logic.Devices[1].IsElderRegisterForward, _window.Logic.Devices[1].IsElderByteForward));

            // Opening again rebuilds the branch from the stored devices, their options and their
            // variables.
            _window.Open();

            Assert.Equal(new[] { "Device 1", "Pump" }, _window.Root.Nodes.Cast<TreeNodeEx>().Select(n => n.Text));
            _window.Show((TreeNodeEx)_window.Root.LastNode);
            Assert.True(_window.Device.IsElderRegisterForward);
            Assert.Equal(new[] { "Variable 1", "Long", "40" }, Enumerable.Range(0, 3).Select(c => _window.Cell(0, c)));
            // Device 1 is still used as a name, so the next device becomes Device 2.
            Assert.Equal("Device 2", _window.AddDevice().Text);
        }
    }
}
