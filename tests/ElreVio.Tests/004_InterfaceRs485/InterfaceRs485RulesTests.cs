using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElreVio.InterfaceRs485;
using ElreVio.InterfaceRs485.Adapters;
using ElreVio.InterfaceRs485.Details;
using ElreVio.InterfaceRs485.Models;
using ElreVio.InterfaceRs485.Views;
using InterfaceRs485.Views;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using Xunit;

namespace ElreVio.Tests.InterfaceRs485
{
    // The rules that the RS-485 jobs rest on, and their error paths.
    [Collection("Host")]
    public class InterfaceRs485RulesTests : Rs485Window
    {
        [Fact]
        public void ControllerVariables_StayInTheNetworkRegisters()
        {
            var view = ControllerView();
            Click(view, "Add variable");
            Select(view, "Variable1");
            var register = Find<TextBox>(view, "registerTexBox");
            var panel = Find<Rs485SlaveVariableView>(view, "Rs485SlaveVariableView").Presenter;

            // 100 is below the controller's first register 512, so the register stays and the
            // panel shows an error.
            register.Text = "100";
            Assert.Equal(512u, Variables(view)[0].Register);
            Assert.NotNull(panel["Register"]);

            // A Float needs two registers. From 767 it would pass the last register, so 766 is the
            // highest start (766 + 2 - 1 = 767).
            Find<ComboBox>(view, "typeCombobox").SelectedIndex = 1;
            register.Text = "767";
            Assert.Equal(512u, Variables(view)[0].Register);
            register.Text = "766";
            Assert.Equal((VariableType.Float, 766u), (Variables(view)[0].Type, Variables(view)[0].Register));
            Assert.Null(panel["Register"]);
        }

        [Fact]
        public void Bits_AreFrom0To15AndEachOnce()
        {
            PollDevices();
            var view = AddDevice();
            Click(view, "Add variable");
            Click(view, "Add variable");
            Select(view, "Variable2");
            var bit = Find<TextBox>(view, "bitTextBox");

            // 16 is outside 0..15 and 0 is already Variable1's, so both are refused and the bit
            // stays 1.
            bit.Text = "16";
            Assert.Equal(1u, Variables(view)[1].Bit);
            bit.Text = "0";
            Assert.Equal(1u, Variables(view)[1].Bit);
            Assert.False(view.ValidateData().IsValid);
            bit.Text = "5";
            Assert.Equal(5u, Variables(view)[1].Bit);
        }

        [Fact]
        public void Replication_StopsAtTheEndOfTheRegisters()
        {
            var view = ControllerView();
            Click(view, "Add variable");
            // From 765, five copies are asked for but only 766 and 767 fit, so two are made.
            Variables(view)[0].Register = 765;

            Select(view, "Variable1");
            Replicate(view, "Copy", 5);

            Assert.Equal(new[] { 765u, 766u, 767u }, Variables(view).Select(variable => variable.Register));
        }

        [Fact]
        public void UsedVariables_KeepTheirTypeAndStayInTheProject()
        {
            PollDevices();
            var view = AddDevice();
            Click(view, "Add variable");
            Click(view, "Add variable");
            var first = Variables(view)[0];
            // Variable1 now uses Variable2, so Variable2's type can't change and it can't be
            // removed.
            first.StartReadingVariableDescriptor = Host.Variables.Find(Variables(view)[1].VariableId);
            Select(view, "Variable2");

            Find<ComboBox>(view, "typeCombobox").SelectedIndex = 1;
            Assert.Equal(VariableType.TYPE_BOOL, Variables(view)[1].Type);

            Click(view, "Remove variable");
            Assert.Equal(2, Variables(view).Count);
            Assert.Equal("The variable cannot be removed: Variable2 is used in the project.", Host.Messages.Log.Last());
        }

        [Fact]
        public void StatusVariableOfAnotherType_IsReportedByTheBuild()
        {
            PollDevices();
            var device = Model(AddDevice());

            device.SetVariableDescriptor("StatusVariableDescriptor", Host.Variables.All.Single(variable => variable.NameVariable == "StartRead"));

            // Only the first line of the build output is checked. A Boolean doesn't fit as a
            // device's status.
            Assert.Equal("Device 1: The variable StartRead of type Boolean does not fit RS-485 interface 1, device Device 1.",
                Project.Build().Split(new[] { Environment.NewLine }, StringSplitOptions.None)[0]);
        }

        [Fact]
        public void DeviceFromATemplate_HasMetaDataOfItsOwn()
        {
            var template = (BaseRs485DeviceModel)Interface.GetModelChildren().Single();

            var device = Interface.CreateDeviceModel(template, new Rs485DevicePresenterFactory());
            device.Name = "Meter";

            // The new device gets metadata with its own id, and renaming it leaves the template's
            // name alone.
            Assert.Equal(("This controller", device.UniqueId), (template.Name, device.MetaData.UniqueId));
        }

        [Fact]
        public void BadTemplateFile_AddsNothing()
        {
            PollDevices();
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "not a template");
                var page = new InterfaceRs485Presenter(Interface, new Rs485DevicePresenterFactory(), new Interface485View(Host.Device.Description), Host,
                    new OpenDialog(path), new ReadDeviceTemplateFromFileService());

                // The bad file raises exactly one message. The test waits for it, then checks that
                // no device was added.
                var messages = Host.Messages.Log.Count;
                page.OnAddDevicesFromTemplatesCommand();
                WaitFor(() => Host.Messages.Log.Count == messages + 1);

                Assert.Empty(Interface.GetModelChildren());
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// The controller's device page, the first node under the interface.
        /// </summary>
        private Rs485BaseDeviceView ControllerView()
        {
            var view = (Rs485BaseDeviceView)((TreeNodeEx)Page.GetTreeNode().Nodes[0]).ParamsContainer;
            Show(view);
            return view;
        }

        private sealed class OpenDialog : IShowOpenFileDialog
        {
            private readonly string _path;

            public OpenDialog(string path) => _path = path;

            public string[] Show(string initialDirectoryPath, string filter, string dialogBoxTitle) => new[] { _path };
        }
    }
}
