using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using ElreVio.InputOutputModule.Enums;
using ElreVio.InputOutputModule.Models;
using Host;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Xunit;

namespace ElreVio.Tests.InputOutput
{
    // 003's analog input as the start joins it: its model, configuration tab, property grid, device
    // parameters and project file.
    [Collection("Host")]
    public class AnalogInputTests : IDisposable
    {
        /// <summary>
        /// A fresh start per test; Dispose closes it.
        /// </summary>
        private readonly Start _start = new Start();
        private readonly InputOutputElement _input;

        public AnalogInputTests()
        {
            _input = _start.Add("AnaloqueInputModule");
        }

        public void Dispose() => _start.Dispose();

        private AnalogInputModel Model => (AnalogInputModel)_input.Model;

        private T Find<T>(string name) where T : Control => Start.Find<T>(_input, name);

        [Fact]
        public void Add_GivesTheDefaultModelItsTabAndItsGrid()
        {
            Assert.Equal((TypeInputEnum.Analogue, TypeSensorEnum.Current, 0.01f, 8f, 9f), (Model.WorkMode, Model.SensorType, Model.Filter, Model.Level0, Model.Level1));
            var workMode = Find<NComboBox>("workModeCombobox");
            Assert.Equal("Analog", workMode.GetItemText(workMode.SelectedItem));
            Assert.Equal("0.01", Find<NTextBox>("filterTextBox").Text);
            Assert.Equal("Filter time constant, s", Find<Label>("filterLabel").Text);
            Assert.False(Find<NGroupBox>("discreteGroupBox").Enabled);
            Assert.Equal(new[] { "Comment", "DotValue", "Filter", "HighLimit", "LowLimit", "TypeSensor", "WorkMode" }, Start.Shown(_input.Properties));
        }

        [Fact]
        public void Tab_TakesValuesInRangeAndShowsTheErrorOfOthers()
        {
            var filter = Find<NTextBox>("filterTextBox");
            // A comma decimal is accepted; Leave returns true only when the value is refused.
            filter.Text = "1,5";
            Assert.False(Start.Leave(filter));
            Assert.Equal(1.5f, Model.Filter);

            filter.Text = "61";
            Assert.True(Start.Leave(filter));
            Assert.Equal("The value is out of range." + Environment.NewLine + Environment.NewLine + "Allowed values are from 0.01 to 60.", _start.Messages.Log.Single());
            // A refused value leaves the model and the box at the last accepted value.
            Assert.Equal((1.5f, "1.5"), (Model.Filter, filter.Text));
        }

        [Fact]
        public void Tab_DiscreteModeEnablesTheLevelsAndSetsTheElementsPort()
        {
            Find<NComboBox>("workModeCombobox").SelectedItem = TypeInputEnum.Discret;

            Assert.Equal(TypeInputEnum.Discret, Model.WorkMode);
            Assert.Equal(VariableType.DiscretDataGram, _input.PortType);
            Assert.True(Find<NGroupBox>("discreteGroupBox").Enabled);
            Assert.False(Find<NGroupBox>("analogGroupBox").Enabled);
        }

        [Fact]
        public void Tab_SensorTypeDecidesTheLimitsAndTheDecimalPoint()
        {
            var sensor = Find<NComboBox>("sensorCombobox");
            var low = Find<NTextBox>("lowTextBox");
            low.Text = "-5";
            Start.Leave(low);
            sensor.SelectedItem = TypeSensorEnum.Voltage;
            // The voltage sensor keeps a user low limit and disables the decimal point; going back
            // to current resets the limits to 0..1.
            Assert.Equal((-5f, true, false), (Model.LowLimit, low.Enabled, Find<NTextBox>("dotTextBox").Enabled));

            sensor.SelectedItem = TypeSensorEnum.Four;
            Assert.False(low.Enabled);

            sensor.SelectedItem = TypeSensorEnum.Current;
            Assert.Equal((0f, 1f, true), (Model.LowLimit, Model.HighLimit, Find<NTextBox>("dotTextBox").Enabled));
        }

        [Fact]
        public void Grid_DiscreteModeShowsTheLevelsAndKeepsThemHalfAVoltApart()
        {
            Start.SetInGrid(_input.Properties, "WorkMode", "Discrete");
            Assert.Equal(VariableType.DiscretDataGram, _input.PortType);
            Assert.Equal(new[] { "Comment", "Filter", "Level0", "Level1", "WorkMode" }, Start.Shown(_input.Properties));

            Start.SetInGrid(_input.Properties, "Level1", "3");
            // Raising Level1 to 3 pulls Level0 down to 2.5, half a volt below it.
            Assert.Equal((2.5f, 3f), (Model.Level0, Model.Level1));
        }

        [Fact]
        public void Grid_ConvertersKeepBadInputForTheGridAndLeaveTheValue()
        {
            var filter = Start.SetInGrid(_input.Properties, "Filter", "100");
            // In the grid the message uses <br/> where the tab uses new lines.
            Assert.Equal("The value is out of range.<br/><br/>Allowed values are from 0.01 to 60.", ((IExceptionInterceptor)filter).Release().Message);
            Start.SetInGrid(_input.Properties, "Filter", "abc");
            Assert.IsType<FormatException>(((IExceptionInterceptor)filter).Release());
            var low = Start.SetInGrid(_input.Properties, "LowLimit", "2");
            // A low limit of 2 is above the high limit of 1 and overflows.
            Assert.IsType<OverflowException>(((IExceptionInterceptor)low).Release());
            // None of the refused inputs reached the model.
            Assert.Equal((0.01f, 0f), (Model.Filter, Model.LowLimit));
        }

        [Fact]
        public void DeviceParameters_AreWrittenAndReadBack()
        {
            _start.Project.WriteToDevice();
            // [0] is this input's index; the rS. parameters are left out.
            Assert.Equal(new Dictionary<string, string>
            {
                { "F.tAu[0]", "0.01" }, { "in-t[0]", "11" }, { "in.m[0]", "0" }, { "ain.l[0]", "0" }, { "ain.h[0]", "1" },
                { "A.0L[0]", "8" }, { "A.1L[0]", "9" }, { "dot[0]", "0" }
            }, _start.Device.Memory.Where(item => item.Key.EndsWith("[0]") && !item.Key.StartsWith("rS.")));

            _start.Device.Memory["F.tAu[0]"] = "2,5";
            _start.Device.Memory["in-t[0]"] = "14";
            _start.Device.Memory["dot[0]"] = "300";
            // The comma value and the sensor code 14 still read although dot is refused; the
            // refused dot keeps 0 and is reported.
            var errors = _start.Project.ReadFromDevice();

            Assert.Equal((2.5f, TypeSensorEnum.Voltage, 0), (Model.Filter, Model.SensorType, Model.DotValue));
            Assert.StartsWith("<b>Cannot read the parameter into dot.</b>", errors);
        }

        [Fact]
        public void Tab_ShowsTheModelAfterAGridChangeAndAReadFromTheDevice()
        {
            _start.InGrid("Work mode", "Discrete");
            var workMode = Find<NComboBox>("workModeCombobox");
            Assert.Equal(("Discrete", true), (workMode.GetItemText(workMode.SelectedItem), Find<NGroupBox>("discreteGroupBox").Enabled));

            _start.Project.WriteToDevice();
            _start.Device.Memory["F.tAu[0]"] = "2.5";
            _start.Click("Read from device");
            Assert.Equal("2.5", Find<NTextBox>("filterTextBox").Text);
        }

        [Fact]
        public void Grid_FollowsTheEditsOfTheTabAndOfAUniversalTable()
        {
            Assert.Equal("1", _start.InGridBox("High limit"));
            var high = Find<NTextBox>("highTextBox");
            high.Text = "50";
            Start.Leave(high);
            Assert.Equal("50", _start.InGridBox("High limit"));

            // Adding the table sets the high limit to 100; row 3, column 1 of the table is that
            // limit.
            var table = Start.Find<NDataGridView>(_start.Add("TableViewModule"), "nDataGridView2");
            Assert.Equal("100", _start.InGridBox("High limit"));
            table.CurrentCell = table.Rows[3].Cells[1];
            table.BeginEdit(true);
            table.EditingControl.Text = "50";
            table.EndEdit();
            Assert.Equal("50", _start.InGridBox("High limit"));
        }

        [Fact]
        public void SaveAndOpen_KeepTheSettings()
        {
            Start.SetInGrid(_input.Properties, "HighLimit", "50");
            Start.SetInGrid(_input.Properties, "LowLimit", "-10");
            Start.SetInGrid(_input.Properties, "WorkMode", "Discrete");
            Start.SetInGrid(_input.Properties, "Level0", "4");
            _input.Properties.Comment = "tank level";

            var opened = (AnalogInputModel)_start.Reopen().Elements.Single().Model;

            Assert.Equal((TypeInputEnum.Discret, 4f, 9f, "tank level"), (opened.WorkMode, opened.Level0, opened.Level1, opened.Comment));
            // Opening builds the analog tab, which sets the sensor box: the same sensor keeps its limits.
            Assert.Equal((TypeSensorEnum.Current, -10f, 50f), (opened.SensorType, opened.LowLimit, opened.HighLimit));
        }

        [Fact]
        public void CloneThenCopyTo_GivesAnElementOfItsOwn()
        {
            Start.SetInGrid(_input.Properties, "Filter", "5");
            // The clone gets its own model, so changing it leaves the original's filter at 5.
            var clone = (IDynamicElementProperties)((ICloneable)_input.Properties).Clone();
            ((ICopyable)_input.Properties).CopyTo(clone);

            ((AnalogInputModel)clone.Model).Filter = 7;
            Assert.Equal((5f, 7f), (Model.Filter, ((AnalogInputModel)clone.Model).Filter));
        }

        [Fact]
        public void CopyTo_GivesAnotherInputTheLimitsOfItsCurrentSensor()
        {
            Start.SetInGrid(_input.Properties, "HighLimit", "50");
            Start.SetInGrid(_input.Properties, "LowLimit", "-10");
            var other = _start.Add("AnaloqueInputModule");

            ((ICopyable)_input.Properties).CopyTo(other.Properties);

            var copied = (AnalogInputModel)other.Model;
            Assert.Equal((TypeSensorEnum.Current, -10f, 50f), (copied.SensorType, copied.LowLimit, copied.HighLimit));
        }

        [Theory]
        [InlineData("AnaloqueInputModule")]
        [InlineData("DiscreteInputModule")]
        [InlineData("DiscreteOutputModule")]
        [InlineData("PwmAnaloqueOutputModule")]
        [InlineData("DynamicInputOutputModule")]
        public void Open_RejectsAProjectFileWithoutAModel(string moduleName)
        {
            Assert.Throws<JsonException>(() => _start.Project.InputOutputs[moduleName].Deserialize("null"));
            // Truncated JSON may throw a subclass of JsonException, hence ThrowsAny.
            Assert.ThrowsAny<JsonException>(() => _start.Project.InputOutputs[moduleName].Deserialize("{\"Filter\":"));
        }
    }
}
