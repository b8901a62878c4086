using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElreVio.DeviceModules;
using ElreVio.DeviceModules.Factories;
using ElreVio.DeviceModules.Models;
using ElreVio.InputOutputModule.Models;
using Host;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Xunit;

namespace ElreVio.Tests.DeviceModules
{
    // Two MxD16 extension modules as the start adds them to its device: their tab, commands, status
    // variable, the elements of their inputs and outputs and the build of their configuration blocks.
    [Collection("Host")]
    public class DeviceModulesTests : IDisposable
    {
        private readonly ModuleHost _host;
        /// <summary>
        /// The host calls _choose through the lambda, so a test may assign it after construction.
        /// </summary>
        private Func<IList<VariableDescriptor>, VariableDescriptor> _choose;
        private readonly Project _project;
        private readonly MainForm _form;

        public DeviceModulesTests()
        {
            _host = new ModuleHost(new Messages((text, buttons, owner) => DialogResult.OK), new Notifications(), new Device(),
                new ProjectVariables(candidates => _choose(candidates)));
            _project = new Project(_host, Modules.All);
            _form = new MainForm(_project);
            _form.Show();
        }

        public void Dispose() => _form.Dispose();

        private NTreeNodeCollection ModuleNodes => _host.DeviceModules.Node.GetTreeNode().Nodes;

        /// <summary>
        /// Nodes without a model are skipped, as the Remove test adds one.
        /// </summary>
        private TreeNodeEx Node(string dev) => ModuleNodes.OfType<TreeNodeEx>().Single(node => Model(node)?.HardwareDev == dev);

        private static DeviceModuleModel Model(TreeNodeEx node) => (DeviceModuleModel)node.ParamsContainer.GetModelInfo();

        private T Find<T>(TreeNodeEx node, string name) where T : Control
        {
            // The page is shown, as a user would open it, before its controls are searched.
            _form.ShowContainer(node.ParamsContainer);
            return (T)node.ParamsContainer.Content.Controls.Find(name, true).Single();
        }

        private static void Run(TreeNodeEx node, string command) => node.ContextCommands.Single(item => item.Properties.Text == command).PerformClick();

        // The build's lines of the extension modules, a block or an error each (the RS-485 devices' come first).
        private string[] BuildModules() => _project.Build().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
            .Where(line => line.Contains(" block ") || line.StartsWith("error: ")).ToArray();

        // A module of a type that the device package names no handler for, added to the project as a handler adds it.
        private void AddModule(string dev, uint slot) => _host.AddDeviceModule(new DeviceModuleModel(dev, dev, new MxD16NodeContainerFactory()) { SlotNumber = slot });

        /// <summary>
        /// The channel starts at 0, so channel 1 is I2.
        /// </summary>
        private InputOutputElement Input(string dev, int channel) => _host.DeviceModules.GetElement<InputOutputElement>(Model(Node(dev)).InputIdentificators[channel]);

        private string[] Titles => ModuleNodes.OfType<TreeNodeEx>().Select(node => node.Text).ToArray();

        [Fact]
        public void Join_AddsTheModulesInTheirSlots()
        {
            Assert.Equal(new[] { "M220.D16 (slot 1)", "M24.D16 (slot 2)" }, Titles);
            var tab = Node("M16DDC");
            Assert.Equal(new[] { "Move up", "Move down", "Remove module" }, tab.ContextCommands.Select(command => command.Properties.Text));
            var slot = Find<NComboBox>(tab, "slotNumCombobox");
            Assert.Equal(new[] { "1", "2" }, slot.Items.Cast<object>().Select(item => item.ToString()));
            // The model's slot number starts at 0 and the title's at 1: index 1 is slot 2.
            Assert.Equal(1, slot.SelectedIndex);
            Assert.Equal("Slot", Find<Label>(tab, "slotNumLabel").Text);
            Assert.Contains("Q8 (slot 2)", _host.DeviceModules.Elements.Select(element => element.Title));
        }

        [Fact]
        public void MoveDownAndUp_SwapTheSlotsAndRetitleTheElements()
        {
            var slot = Find<NComboBox>(Node("M16DAC"), "slotNumCombobox");

            Run(Node("M16DAC"), "Move down");

            Assert.Equal(new[] { "M24.D16 (slot 1)", "M220.D16 (slot 2)" }, Titles);
            var moved = Model(Node("M16DAC"));
            Assert.Equal(1u, moved.SlotNumber);
            Assert.Equal("I1 (slot 2)", _host.DeviceModules.GetElement<InputOutputElement>(moved.InputIdentificators[0]).Title);
            // The combobox was found before the move and shows the new slot.
            Assert.Equal(1, slot.SelectedIndex);

            Run(Node("M16DAC"), "Move up");
            // The second Move up is at the first slot and changes nothing.
            Run(Node("M16DAC"), "Move up");

            Assert.Equal(new[] { "M220.D16 (slot 1)", "M24.D16 (slot 2)" }, Titles);
        }

        [Fact]
        public void ChoosingATakenSlot_SwapsWithItsModule()
        {
            // Index 0 is held by M16DAC, so the two modules swap.
            Find<NComboBox>(Node("M16DDC"), "slotNumCombobox").SelectedIndex = 0;

            Assert.Equal((0u, 1u), (Model(Node("M16DDC")).SlotNumber, Model(Node("M16DAC")).SlotNumber));
            Assert.Equal(new[] { "M24.D16 (slot 1)", "M220.D16 (slot 2)" }, Titles);
        }

        [Fact]
        public void Remove_RenumbersTheFollowingModulesAndDropsTheNode()
        {
            var removed = Node("M16DAC");
            Run(removed, "Remove module");

            Assert.Equal(new[] { "M24.D16 (slot 1)" }, Titles);
            Assert.Null(removed.Parent);
            Assert.Equal(new[] { "M16DDC" }, _host.DeviceModules.Models.Cast<DeviceModuleModel>().Select(model => model.HardwareDev));
            // Only the remaining module's elements are left.
            Assert.Equal(16, _host.DeviceModules.Elements.Count);
            Assert.Equal(new[] { "1" }, Find<NComboBox>(Node("M16DDC"), "slotNumCombobox").Items.Cast<object>().Select(item => item.ToString()));
            Assert.StartsWith("M24.D16 (slot 1)", BuildModules().Single());
        }

        [Fact]
        public void Elements_AreJoinedToTheDiscreteModulesShownAndSavedWithTheProject()
        {
            var input = Input("M16DDC", 1);
            var node = (TreeNode)input.Container.GetTreeNode();
            Assert.Same(Node("M16DDC"), node.Parent);
            Assert.Equal("I2 (slot 2) (DiscreteInputModule)", node.Text);
            Assert.Equal("Q8 (slot 2) (DiscreteOutputModule)", _host.DeviceModules.GetElement<InputOutputElement>(Model(Node("M16DDC")).OutputIdentificators[7]).Text);

            node.TreeView.SelectedNode = node;
            Assert.Single(input.Container.Content.Parent.Controls.OfType<ElementPropertyGrid>(), grid => grid.SelectedObject == input.Properties);
            // Filter 9 must survive the move, the save and the opening below.
            ElreVio.Tests.InputOutput.Start.SetInGrid(input.Properties, "Filter", "9");
            Run(Node("M16DAC"), "Move down");
            Assert.Equal("I2 (slot 1) (DiscreteInputModule)", node.Text);
            Assert.Equal(new[] { "M24.D16 (slot 1)", "M220.D16 (slot 2)" }, Reopen().Host.DeviceModules.Node.GetTreeNode().Nodes.OfType<TreeNodeEx>().Select(tab => tab.Text));
            Run(Node("M16DAC"), "Remove module");

            var opened = Reopen();
            Assert.Equal(new[] { "M24.D16 (slot 1)" }, opened.Host.DeviceModules.Node.GetTreeNode().Nodes.OfType<TreeNodeEx>().Select(tab => tab.Text));
            var module = opened.Host.DeviceModules.Models.Cast<DeviceModuleModel>().Single(model => model.HardwareDev == "M16DDC");
            Assert.Equal(9, ((DiscreteInputModel)opened.Host.DeviceModules.GetElement<InputOutputElement>(module.InputIdentificators[1]).Model).Filter);
        }

        /// <summary>
        /// This saves to a temporary file and opens it into a new host, so nothing is shared with
        /// the running project.
        /// </summary>
        private Project Reopen()
        {
            var path = System.IO.Path.GetTempFileName();
            _project.Save(path);
            var opened = new Project(new ModuleHost(new Messages((text, buttons, owner) => DialogResult.OK), new Notifications(), new Device()), Modules.All).Open(path);
            System.IO.File.Delete(path);
            return opened;
        }

        [Fact]
        public void Remove_StopsRenumberingAtANodeWithoutAModelButStillDropsTheNode()
        {
            var removed = Node("M16DAC");
            // A node without a model now follows the removed module.
            ModuleNodes.Add(new DeviceModulesNode(_host.DeviceModules).GetTreeNode());

            Run(removed, "Remove module");

            Assert.Null(removed.Parent);
            Assert.Equal(2, ModuleNodes.Count);
            // M16DDC before it is still moved from slot 1 to 0, and the node is dropped all the
            // same.
            Assert.Equal(0u, Model(Node("M16DDC")).SlotNumber);
        }

        [Fact]
        public void StatusVariable_IsChosenShownAndBuilt()
        {
            var tab = Node("M16DAC");
            _choose = candidates => candidates.Single(variable => variable.NameVariable == "ModuleState1");

            // The text box's binding follows its source's change of the property it binds.
            var binding = Find<NTextBox>(tab, "statusVarTextBox").DataBindings["Text"];
            var changed = new List<string>();
            ((BindingSource)binding.DataSource).ListChanged += (sender, args) => changed.Add(args.PropertyDescriptor?.Name);

            Find<NButton>(tab, "statusButton").PerformClick();

            var variable = _host.Variables.All.Single(item => item.NameVariable == "ModuleState1");
            Assert.Same(variable, Model(tab).StatusVariableDescriptor);
            // The binding's field must be among the changed properties, or the text box would keep
            // the old text.
            Assert.Contains(binding.BindingMemberInfo.BindingField, changed);
            Assert.Equal("M220.D16: status variable", variable.GetReferences().Single().GetPath());
            Assert.StartsWith("M220.D16 (slot 1): status ModuleState1, block 00 00 00 00 00 00 00 00", BuildModules()[0]);
        }

        [Fact]
        public void Build_MakesEachModulesBlockFromItsElements()
        {
            Assert.Equal(new[]
            {
                "M220.D16 (slot 1): status none, block 00 00 00 00 00 00 00 00",
                // The discrete inputs' filters; the outputs give no state: the device package's stays.
                "M24.D16 (slot 2): status none, block 0A 0A 0A 0A 0A 0A 0A 0A 01 01 01 01 01 01 01 01",
            }, BuildModules());

            ElreVio.Tests.InputOutput.Start.SetInGrid(Input("M16DDC", 0).Properties, "Filter", "9");
            ElreVio.Tests.InputOutput.Start.SetInGrid(Input("M16DDC", 2).Properties, "Filter", "9");

            // The filters of inputs 0 and 2 change the first and third byte.
            Assert.Equal("M24.D16 (slot 2): status none, block 09 0A 09 0A 0A 0A 0A 0A 01 01 01 01 01 01 01 01", BuildModules()[1]);
        }

        [Fact]
        public void Build_MakesTheAnalogModulesBlocksFromTheirAnalogInputsAndThePackage()
        {
            // Slots 2 and 3 appear as 3 and 4. Skip(2) passes over the two discrete modules'
            // lines.
            AddModule("M6AAC", 2);
            AddModule("M8ADAC", 3);

            Assert.Equal(new[]
            {
                // Arm: each value aligned to its size; the fields in their declared order. The analog inputs give
                // sensor 11 (current), filter 0.01, limits 0 and 1 (M8ADAC also mode 0, point 0, levels 8 and 9); the
                // device package the rest: a.res 1, a.ini 4, Pou 1; F.Cnt 3, d.ini 0.
                "M6AAC (slot 3): status none, block 0B 00 00 00 0A D7 23 3C 00 00 80 3F 00 00 00 00 00 00 80 3F 0B 00 00 00 0A D7 23 3C 00 00 80 3F 00 00 00 00 00 00 80 3F 00 00 80 40 01 00 00 00 00 00 80 40 01",
                "M8ADAC (slot 4): status none, block 00 0B 00 03 0A D7 23 3C 00 00 00 00 00 00 80 3F 00 00 00 41 00 00 10 41 00 0B 00 03 0A D7 23 3C 00 00 00 00 00 00 80 3F 00 00 00 41 00 00 10 41 00 00",
            }, BuildModules().Skip(2));
        }

        [Fact]
        public void Build_ReportsAStatusVariableThatIsNotDiscreteAndAMissingParameter()
        {
            // Counter is of type Integer, which a status variable does not take.
            Model(Node("M16DAC")).StatusVariableDescriptor = _host.Variables.All.Single(item => item.NameVariable == "Counter");
            AddModule("M8ADAC", 2);
            // Without F.Cnt in the package, the build reports the missing parameter by name.
            // log[1] is still M24.D16's block.
            _host.DeviceModules.Find("M8ADAC").InputParameters.RemoveAll(parameter => parameter.Name == "F.Cnt");

            var log = BuildModules();

            Assert.Equal("error: The variable Counter of type Integer does not fit M220.D16: status variable.", log[0]);
            Assert.Equal("error: F.Cnt", log[2]);
        }

        [Fact]
        public void Validators_CheckTheNameLengthAndTheFilterRange()
        {
            var validators = new ValidatorChainProxy().GetModuleValidators();
            var model = Model(Node("M16DAC"));
            string error = null;

            // "Seventeen letters" is 17 characters, one over the limit.
            Assert.False(validators.IsValid("Seventeen letters", model, new DeviceModuleRequest(DeviceModuleValidatingParameter.ModuleName), text => error = text));
            Assert.Equal("The name must not be longer than 16 characters.", error);
            Assert.False(validators.IsValid("256", model, new DeviceModuleRequest(DeviceModuleValidatingParameter.TimeFilter), text => error = text));
            Assert.Equal("The value must be from 0 to 255.", error);
            // A valid value never calls the error callback, so null is passed.
            Assert.True(validators.IsValid("255", model, new DeviceModuleRequest(DeviceModuleValidatingParameter.TimeFilter), null));
        }
    }
}
