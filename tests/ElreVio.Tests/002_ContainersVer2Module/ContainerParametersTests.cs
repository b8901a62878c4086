using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElreVio.ContainersVer2Module;
using ElreVio.ContainersVer2Module.DomainLayer.Entities;
using ElreVio.ContainersVer2Module.Entities;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using ElreVio.ContainersVer2Module.PresentationLayer;
using Host;
using Nevron.UI.WinForm.Controls;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Entities;
using Owen.DeviceContainersVer2.ValueObjects;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using Xunit;

namespace ElreVio.Tests.ContainersVer2Module
{
    // The parameter containers of the start's device (Device/*.desc and device.link) as the start joins
    // the module: the tree, the catalog grids, saving, the start register, linking variables.
    [Collection("Host")]
    public class ContainerParametersTests : IDisposable
    {
        /// <summary>
        /// The constructor switches to the invariant culture so numbers and dates read as "25.5"
        /// and "01/01/2000 00:00:00"; Dispose puts the caller's culture back.
        /// </summary>
        private readonly CultureInfo _culture = CultureInfo.CurrentCulture;
        private readonly ModuleHost _host;
        /// <summary>
        /// Read only when a link asks for a variable, so tests that never link leave it null.
        /// </summary>
        private Func<IList<VariableDescriptor>, VariableDescriptor> _choose;
        private Project _project;
        private MainForm _form;

        public ContainerParametersTests()
        {
            // Every message box answers OK, so no dialog blocks a test.
            _host = new ModuleHost(new Messages((text, buttons, owner) => DialogResult.OK), new Notifications(), new Device(),
                new ProjectVariables(candidates => _choose(candidates)));
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Open();
        }

        public void Dispose()
        {
            _form.Dispose();
            CultureInfo.CurrentCulture = _culture;
        }

        private void Open(string path = null)
        {
            // Reopening disposes the old form first; with a path the project is opened from the
            // current one, otherwise a new project is made.
            _form?.Dispose();
            _project = path == null ? new Project(_host, Modules.All) : _project.Open(path);
            _form = new MainForm(_project);
            _form.Show();
        }

        private TreeNodeEx Root => (TreeNodeEx)_project.Modules.Single(module => module.Module is ContainerParametersModule).Container.GetTreeNode();

        private TreeNodeEx Catalog(string name) => Nodes(Root).Single(node => node.Text == name);

        /// <summary>
        /// Depth-first: each node comes before its descendants, which gives the order the tree
        /// shows.
        /// </summary>
        private static TreeNodeEx[] Nodes(NTreeNode node) => node.Nodes.Cast<TreeNodeEx>().SelectMany(child => new[] { child }.Concat(Nodes(child))).ToArray();

        private NDataGridView Grid(string catalog)
        {
            var view = Catalog(catalog).ParamsContainer;
            _form.ShowContainer(view);
            return (NDataGridView)view.Content.Controls.Find("parametersNDataGridView", true).Single();
        }

        private static ParameterViewModel Row(DataGridView grid, string name) => grid.Rows.Cast<DataGridViewRow>().Select(row => (ParameterViewModel)row.DataBoundItem).Single(row => row.Name == name);

        private static string[] Column(DataGridView grid, string column) => grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[column].FormattedValue?.ToString()).ToArray();

        private static ParameterListViewModel ListViewModel(string catalogName, Control view) =>
            (ParameterListViewModel)((BindingSource)view.Controls.Find("attributesLabel", true).Single().DataBindings["Text"].DataSource).Current;

        /// <summary>
        /// The cell must be current before BeginEdit; EndEdit commits the editor's text to the row.
        /// </summary>
        private static void Edit(DataGridView grid, string name, string column, Action<Control> edit)
        {
            var row = grid.Rows.Cast<DataGridViewRow>().Single(item => ((ParameterViewModel)item.DataBoundItem).Name == name);
            grid.CurrentCell = row.Cells[column];
            Assert.True(grid.BeginEdit(true));
            edit(grid.EditingControl);
            grid.EndEdit();
        }

        [Fact]
        public void Join_BuildsTheTreeOfCatalogsWithoutTheHiddenParameters()
        {
            Assert.Equal("Device", Root.Text);
            // Catalogs in tree order, nested ones right after their parent.
            Assert.Equal(new[] { "Inputs", "Network", "Timing", "General" }, Nodes(Root).Select(node => node.Text));
            Assert.Equal(new[] { "Slave address", "Baud rate, bit/s", "Parity", "IP address" }, Column(Grid("Network"), "UnitName"));
            // Input I1's parameter and the two ends of the DATA link are hidden; the PARAM link's are not.
            Assert.Equal(new[] { "Timeout limit, ms", "Scale" }, Column(Grid("Inputs"), "UnitName"));
            // The link's modifier narrows the timeout's range.
            Assert.Equal("5000", Row(Grid("Timing"), "Reply timeout").MaxValueAsString);
        }

        [Fact]
        public void Grid_ShowsEachTypeThroughItsConverter()
        {
            Assert.Equal(new[] { "1", "9600", "None", "192.168.1.1" }, Column(Grid("Network"), "Value"));
            Assert.Equal(new[] { "Relay", "25.5", "-10", "0x1234", "00000101", "5550100", "01/01/2000 00:00:00", "On", "100" }, Column(Grid("General"), "Value"));
            Assert.Equal(new[] { "2400", "4800", "9600", "19200", "38400" }, Row(Grid("Network"), "Baud rate").GetValueList());
        }

        [Fact]
        public void Grid_EditsValuesAndSaveCommitsThemToTheHost()
        {
            var network = Grid("Network");
            Edit(network, "Slave address", "Value", editor => editor.Text = "17");
            Edit(network, "Parity", "Value", editor => editor.Text = "Even");

            Assert.Equal(new[] { "17", "9600", "Even" }, Column(network, "Value").Take(3));
            Assert.True(_host.ParameterContainers.IsModified);

            var path = Path.GetTempFileName();
            _project.Save(path);

            var stored = (DescriptionItemStoreModel)_host.ParameterContainers.StoreModels.Single();
            Assert.Equal("settings", stored.ContainerName);
            // Only the two edited parameters are stored; Even is kept as its value 1 and the
            // unchanged baud rate is not written.
            Assert.Equal(new[] { new DescriptionNodeValue(1, "DATA", "17"), new DescriptionNodeValue(3, "DATA", "1") }, stored.GetValues());
            // Reopening from the saved file must show the edited values again.
            Open(path);
            File.Delete(path);
            Assert.Equal(new[] { "17", "9600", "Even" }, Column(Grid("Network"), "Value").Take(3));
        }

        [Fact]
        public void Grid_NameEditorStartsWithTheNameWithoutTheUnit()
        {
            var grid = Grid("Network");
            // Row 1 is the baud rate; its editor drops the unit, and ending the edit shows the
            // unit again.
            grid.CurrentCell = grid.Rows[1].Cells["UnitName"];

            Assert.True(grid.BeginEdit(true));
            Assert.Equal("Baud rate", grid.EditingControl.Text);
            Assert.True(grid.EndEdit());
            Assert.Equal("Baud rate, bit/s", Column(grid, "UnitName")[1]);
        }

        [Fact]
        public void StartRegisterChange_MovesTheRegistersAndRefreshesTheAttributes()
        {
            var grid = Grid("Inputs");
            grid.CurrentCell = grid.Rows[1].Cells["Value"];
            var viewModel = ListViewModel("Inputs", Catalog("Inputs").ParamsContainer.Content);
            Assert.Equal("Scale", viewModel.SelectedParameterName);
            Assert.Equal("Modbus register: 103\r\nMinimum value: 0\r\nMaximum value: 10".Replace("\r\n", Environment.NewLine), viewModel.AttributesValueText);

            // Every register moves by the new start: 103 + 512 = 615.
            _host.ParameterContainers.ChangeStartRegister(512);

            Assert.StartsWith("Modbus register: 615", viewModel.AttributesValueText);
        }

        [Fact]
        public void Link_ChoosesAVariableOfTheParametersKind()
        {
            _choose = candidates =>
            {
                // Only variables of the parameter's kind are offered; index 1 is Counter.
                Assert.Equal(new[] { "ExchangeStatus", "Counter", "Mode" }, candidates.Select(variable => variable.NameVariable));
                return candidates[1];
            };
            var grid = Grid("Network");
            // A click on the selected cell: under Mono the cell opens the picker as its edit begins.
            grid.CurrentCell = grid.Rows[0].Cells["BindingVariable"];
            Assert.True(grid.BeginEdit(true));
            Assert.Equal("Counter", grid.EditingControl.Text);
            Assert.True(grid.EndEdit());

            var counter = _host.Variables.All.Single(variable => variable.NameVariable == "Counter");
            Assert.Same(counter, Row(grid, "Slave address").BindingVariable);
            // A reference path is the container, then catalog and parameter.
            Assert.Equal("settings: Network/Slave address", counter.GetReferences().Single().GetPath());
            Assert.Equal("Counter", Column(grid, "BindingVariable")[0]);
            // A text parameter cannot be linked; an unlinked one shows the empty variable.
            Assert.True(Row(Grid("General"), "Device name").IsTypeNotSupportedForBinding());
            Assert.Same(EmptyVariable.Instance, Row(grid, "Parity").BindingVariable);
        }

        [Fact]
        public void Values_ThatAConverterOrTheRangeRefusesAreInvalid()
        {
            // The validator's message is null when the value is accepted.
            string Error(string catalog, string parameter, string value) => Row(Grid(catalog), parameter).GetValidator("Value")(value).Message;

            Assert.Equal("Maximum value: 247", Error("Network", "Slave address", "300"));
            Assert.Equal("Invalid IP address", Error("Network", "IP address", "192.168.1.300"));
            Assert.NotNull(Error("Network", "Baud rate", "Fast"));
            Assert.Equal("Minimum value: -100", Error("General", "Offset", "-200"));
            Assert.NotNull(Error("General", "Setpoint", "warm"));
            Assert.NotNull(Error("General", "Access code", "0xZZ"));
            Assert.NotNull(Error("General", "Output mask", "102"));
            Assert.NotNull(Error("General", "Service phone", "555-0100"));
            Assert.NotNull(Error("General", "Clock", "yesterday"));
            Assert.NotNull(Error("General", "Device name", "\u65e5\u672c"));
            Assert.Null(Error("General", "Setpoint", "30"));
        }

        [Fact]
        public void EnumCatalog_RefusesAValueWithoutTextAndASharedText()
        {
            string Check(params string[] strings)
            {
                // The range 0 to 2 needs a distinct text for each of the values 0, 1 and 2.
                var parameter = new Parameter(1, "Mode", null, new DataType(typeof(byte), MappingTypeEnum.None), new DataType(typeof(EnumValuePointer), MappingTypeEnum.None),
                    (byte)0, "0", "2", 0, false, 0, 0);
                var model = new ParametersCatalogModel(new EnumValueProvider(strings), null, _host, Guid.NewGuid());
                return Assert.Throws<InvalidOperationException>(() => model.Catalog = new ParametersCatalog(1, new[] { parameter }, new ParametersCatalog[0], null, "Modes")).Message;
            }

            Assert.Equal("The parameter \"Mode\" cannot have the value 1.", Check("Off", null, "On"));
            Assert.Equal("The enumerated parameter \"Mode\" has the same text for different values (0=2).", Check("Off", "On", "Off"));
        }

        [Fact]
        public void Join_ReportsAParameterOrANodeThatTheContainerLacks()
        {
            // The shared container folder is copied so the edit below touches only the copy.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(_host.ParameterContainers.Folder))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            var io = Path.Combine(folder, "io.desc");
            File.WriteAllText(io, File.ReadAllText(io).Replace("<NODE>\nVALUE=FILTER\nPROPERTY=U16\nDESCRIPTOR=D_FILTER\n</NODE>\n", string.Empty));
            _host.ParameterContainers.Folder = folder;

            var error = Assert.Throws<InvalidOperationException>(() => new Project(_host, Modules.All));
            Assert.Equal("No node of type D_FILTER was found in the container \"io\".", error.Message);

            // The node is still missing, yet the parameter is reported, so parameters are checked
            // before nodes.
            _host.ParameterContainers.Description.InputDescriptions[0].ParameterId = 999;
            error = Assert.Throws<InvalidOperationException>(() => new Project(_host, Modules.All));
            Assert.Equal("The parameter with id 999 was not found in the container \"io\".", error.Message);
            Directory.Delete(folder, true);
        }
    }
}
