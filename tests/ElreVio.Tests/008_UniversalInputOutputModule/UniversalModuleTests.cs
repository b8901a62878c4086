using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Windows.Forms;
using ElreVio.Tests.InputOutput;
using Host;
using Nevron.UI.WinForm.Controls;
using Owen.ProgrammableRelay;
using UniversalInputOutputModule;
using UniversalInputOutputModule.Models;
using UniversalInputOutputModule.Views;
using Xunit;

namespace ElreVio.Tests.UniversalInputOutput
{
    // 008's universal input as the start joins it: its model from the description files, its table view,
    // property grid, device parameters and project file.
    [Collection("Host")]
    public class UniversalModuleTests : IDisposable
    {
        /// <summary>
        /// The rows shown in analog mode, the default (in.m is 0).
        /// </summary>
        private static readonly string[] AnalogRows = { "Input mode", "Sensor type", "Low limit", "High limit", "Filter time constant, s" };
        private readonly Start _start = new Start();
        private readonly InputOutputElement _input;

        public UniversalModuleTests()
        {
            _input = _start.Add("TableViewModule");
        }

        public void Dispose() => _start.Dispose();

        private NDataGridView Grid => Start.Find<NDataGridView>(_input, "nDataGridView2");

        private string[] Rows => Grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[0].Value).ToArray();

        private object Value(string name) => ((InputOutputModel)_input.Model).GetParameterModels().Single(p => p.Name == name).ParameterValue;

        private void Edit(string row, string text)
        {
            // Rows are located by their text, and an absent row gives index -1, which throws. The
            // value is typed into column 1 through the editing control, as a user does.
            Grid.CurrentCell = Grid.Rows[Array.IndexOf(Rows, row)].Cells[1];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = text;
            Grid.EndEdit();
        }

        private PropertyDescriptor GridProperty(string displayName)
            => TypeDescriptor.GetProperties(_input.Properties).Cast<PropertyDescriptor>().Single(p => p.DisplayName == displayName);

        [Fact]
        public void Model_IsReadFromTheDescriptionFilesWithTypedDefaults()
        {
            // Each value keeps its type. Equal compares boxed values, so 0 and 0f are not equal.
            Assert.Equal(new object[] { 0, 11, 0f, 100f, 0.5f, (byte)10 },
                new[] { "in.m", "in-t", "ain.l", "ain.h", "F.tAu", "d.Cnt" }.Select(Value));
        }

        [Fact]
        public void Table_ShowsTheUsedParametersTheirListsAndTheDescription()
        {
            Assert.Equal(AnalogRows, Rows);
            Assert.Equal(new[] { "Parameter", "Value", "Description" }, Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            var mode = (ParameterValueCell)Grid.Rows[0].Cells[1];
            Assert.Equal(new object[] { "Analog", "Discrete" }, mode.Items.Cast<object>());
            Assert.Equal("Analog", mode.FormattedValue);
            Assert.Equal("<b>Name:</b> in.m<br/><b>Type:</b> Input mode<br/><b>Description:</b> Work mode of the input: analog or discrete.",
                Start.Find<NRichTextLabel>(_input, "labelDescription").Text);

            Grid.Rows[4].Selected = true;
            Assert.Contains("<b>Allowed values:</b> from 0.01 to 60", ((TableView)_input.Container).SelectedParameterViewModel.GetDetailsDescription());
        }

        [Fact]
        public void Table_EditsTypedValuesAndHidesWhatTheModeDoesNotUse()
        {
            // The comma entry is read as 2.5.
            Edit("Filter time constant, s", "2,5");
            Edit("Input mode", "Discrete");

            Assert.Equal((2.5f, 1), (Value("F.tAu"), Value("in.m")));
            // Discrete mode hides the sensor type and limits and shows the debounce filter.
            Assert.Equal(new[] { "Input mode", "Filter time constant, s", "Debounce filter, ms" }, Rows);
        }

        [Fact]
        public void Table_UseOfAParameterFollowsTheChainOfItsDependencies()
        {
            Edit("Sensor type", "Resistance");
            // A resistance sensor hides the limits.
            Assert.Equal(new[] { "Input mode", "Sensor type", "Filter time constant, s" }, Rows);

            Edit("Input mode", "Discrete");
            Edit("Input mode", "Analog");
            // Going to discrete and back keeps the sensor's own hiding of the limits.
            Assert.Equal(new[] { "Input mode", "Sensor type", "Filter time constant, s" }, Rows);
        }

        [Fact]
        public void Table_ShowsWhyAValueIsRefusedAndKeepsTheOldOne()
        {
            Edit("Filter time constant, s", "100");
            Edit("Filter time constant, s", "abc");

            // Both an out-of-range and a non-numeric entry give the range message, and the stored
            // value stays 0.5.
            Assert.Equal(new[] { "The value is out of range: from 0.01 to 60.", "The value is out of range: from 0.01 to 60." }, _start.Messages.Log);
            Assert.Equal(0.5f, Value("F.tAu"));
        }

        [Fact]
        public void Table_ContextMenuResetsTheRowUnderTheMouse()
        {
            Edit("Filter time constant, s", "2");
            // A right click 2 px inside the first cell of row 4. OnMouseUp is protected, so it is
            // invoked through reflection.
            var cell = Grid.GetCellDisplayRectangle(0, 4, false);
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0) });
            // The menu is a private field. Renaming it breaks this lookup.
            var menu = (NContextMenu)typeof(TableView).GetField("nContextMenu1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_input.Container);
            menu.Items[0].PerformClick();
            // Closed so the menu does not stay open for later tests.
            menu.Close();

            Assert.Equal(0.5f, Value("F.tAu"));
        }

        [Fact]
        public void Grid_ShowsTheUsedParametersAndPublishesRefusedValues()
        {
            Assert.Equal(AnalogRows, TypeDescriptor.GetProperties(_input.Properties, new Attribute[] { BrowsableAttribute.Yes })
                .Cast<PropertyDescriptor>().Select(p => p.DisplayName));

            GridProperty("Filter time constant, s").SetValue(_input.Properties, "100");
            var sensor = GridProperty("Sensor type");
            // A text that is not among the sensor types sets -1, shown as "(not set)". It adds no
            // message, since the log holds only the range message.
            sensor.SetValue(_input.Properties, "Thermocouple");

            Assert.Equal("The value is out of range: from 0.01 to 60.", _start.Messages.Log.Single());
            Assert.Equal((0.5f, -1), (Value("F.tAu"), Value("in-t")));
            Assert.Equal("(not set)", sensor.Converter.ConvertTo(-1, typeof(string)));
        }

        [Fact]
        public void DeviceParameters_AreWrittenAndTakenBackWhenTheyFitTheirType()
        {
            _start.Project.WriteToDevice();
            // Only the five parameters shown in analog mode are written, under keys ending in
            // "[2]".
            Assert.Equal(new Dictionary<string, string> { { "in.m[2]", "0" }, { "in-t[2]", "11" }, { "ain.l[2]", "0" }, { "ain.h[2]", "100" }, { "F.tAu[2]", "0.5" } },
                _start.Device.Memory.Where(item => item.Key.EndsWith("[2]")));

            _start.Device.Memory["F.tAu[2]"] = "2.5";
            // 2.5 is taken back, while 300 is not: in-t keeps 11.
            _start.Device.Memory["in-t[2]"] = "300";
            _start.Project.ReadFromDevice();

            Assert.Equal((2.5f, 11), (Value("F.tAu"), Value("in-t")));
        }

        [Fact]
        public void SaveAndOpen_KeepTheTypedValues()
        {
            Edit("Filter time constant, s", "2,5");
            Edit("Input mode", "Discrete");

            var opened = ((InputOutputModel)_start.Reopen().Elements.Single().Model).GetParameterModels().Select(p => p.ParameterValue);

            Assert.Equal(new object[] { 1, 11, 0f, 100f, 2.5f, (byte)10 }, opened);
        }

        [Fact]
        public void MissingDescriptionFile_IsReportedAndGivesAModelWithoutParameters()
        {
            // A missing parameters file is reported through the messages and gives an empty model
            // instead of an exception.
            var model = (InputOutputModel)_start.Project.InputOutputs["TableViewModule"].CreateModel(new InOutDescription
            {
                ParameterId = 5,
                ParametersFileSource = "UniversalInputOutput/Missing.xml",
                ParameterTypesFileSource = "UniversalInputOutput/ParameterTypes.xml"
            });

            Assert.Empty(model.GetParameterModels());
            Assert.Contains("Missing.xml", _start.Messages.Log.Single());
        }

        [Fact]
        public void Open_RejectsAProjectFileWithoutAModel()
        {
            Assert.Throws<JsonException>(() => _start.Project.InputOutputs["TableViewModule"].Deserialize("null"));
            // ThrowsAny, because a truncated document may raise a type derived from JsonException.
            Assert.ThrowsAny<JsonException>(() => _start.Project.InputOutputs["TableViewModule"].Deserialize("{\"Parameters\":"));
        }
    }
}
