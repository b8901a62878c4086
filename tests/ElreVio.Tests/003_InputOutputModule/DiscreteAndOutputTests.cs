using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElreVio.InputOutputModule.ElementProperties;
using ElreVio.InputOutputModule.Models;
using Host;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Xunit;

namespace ElreVio.Tests.InputOutput
{
    // 003's discrete input, discrete output, PWM output and analog output as the start joins them.
    [Collection("Host")]
    public class DiscreteAndOutputTests : IDisposable
    {
        /// <summary>
        /// Each test gets a start of its own, and Dispose releases it, so no state is carried
        /// between tests.
        /// </summary>
        private readonly Start _start = new Start();

        public void Dispose() => _start.Dispose();

        /// <summary>
        /// Only keys for one index are kept. The "rS." keys are dropped, so the RS-485 interface's
        /// own parameters at index 0 don't count.
        /// </summary>
        private Dictionary<string, string> Memory(string index) => _start.Device.Memory.Where(item => item.Key.EndsWith(index) && !item.Key.StartsWith("rS.")).ToDictionary(item => item.Key, item => item.Value);

        [Fact]
        public void DiscreteInput_FilterIsEditedOnItsTabWithinItsRange()
        {
            var input = _start.Add("DiscreteInputModule");
            var filter = Start.Find<NTextBox>(input, "filterTextBox");
            Assert.True(filter.Parent.Visible);

            filter.Text = "20";
            filter.DataBindings[0].WriteValue();
            // 300 is outside 0..255, so this write is refused. Filter keeps 20 and exactly one
            // message is logged.
            filter.Text = "300";
            filter.DataBindings[0].WriteValue();

            Assert.Equal(20, ((DiscreteInputModel)input.Model).Filter);
            Assert.Equal("The value is out of range." + Environment.NewLine + Environment.NewLine + "Allowed values are from 0 to 255.", _start.Messages.Log.Single());
        }

        [Fact]
        public void DiscreteInput_FilterGoesToTheDeviceBackAndIntoTheProjectFile()
        {
            var input = _start.Add("DiscreteInputModule");
            Start.SetInGrid(input.Properties, "Filter", "30");
            _start.Project.WriteToDevice();
            Assert.Equal(new Dictionary<string, string> { { "d.Cnt[1]", "30" } }, Memory("[1]"));

            _start.Device.Memory["d.Cnt[1]"] = "25";
            // An empty string from ReadFromDevice means the read reported nothing. The 25 then has
            // to reach the project file.
            Assert.Equal(string.Empty, _start.Project.ReadFromDevice());

            Assert.Equal(25, ((DiscreteInputModel)_start.Reopen().Elements.Single().Model).Filter);
        }

        [Fact]
        public void DiscreteOutput_HasOnlyItsCommentWhichIsSaved()
        {
            var output = _start.Add("DiscreteOutputModule");
            Assert.Equal(new[] { "Comment" }, Start.Shown(output.Properties));
            output.Properties.Comment = "pump";

            _start.Project.WriteToDevice();

            // A discrete output writes nothing of its own to the device.
            Assert.Empty(Memory("[0]"));
            Assert.Equal("pump", _start.Reopen().Elements.Single().Properties.Comment);
        }

        [Fact]
        public void Pwm_ModeSetsThePortAndShowsThePeriods()
        {
            var output = _start.Add("PwmAnaloqueOutputModule");
            Assert.Null(output.Container);
            Assert.Equal(new[] { "Comment", "TypeDiscrete" }, Start.Shown(output.Properties));

            Start.SetInGrid(output.Properties, "TypeDiscrete", "PWM");

            Assert.Equal(VariableType.PwmOutput, output.PortType);
            Assert.Equal(new[] { "Comment", "MinimumImpulsePwm", "PeriodPwm", "TypeDiscrete" }, Start.Shown(output.Properties));
            // In PWM mode the state is read from a float, and 0.5 counts as on.
            Assert.True(((IOutputStateProperty)output.Properties).IsOn(BitConverter.GetBytes(0.5f)));
        }

        [Fact]
        public void Pwm_SettingsGoToTheDeviceAndIntoTheProjectFile()
        {
            var output = _start.Add("PwmAnaloqueOutputModule");
            Start.SetInGrid(output.Properties, "TypeDiscrete", "PWM");
            Start.SetInGrid(output.Properties, "PeriodPwm", "2000");
            // 70000 doesn't fit the property. The grid keeps the OverflowException instead of
            // throwing it, and the written value below shows 50 kept.
            var impulse = Start.SetInGrid(output.Properties, "MinimumImpulsePwm", "70000");
            Assert.IsType<OverflowException>(((IExceptionInterceptor)impulse).Release());

            _start.Project.WriteToDevice();

            Assert.Equal(new Dictionary<string, string> { { "out.m[1]", "1" }, { "tHP[1]", "2000" }, { "t.L[1]", "50" } }, Memory("[1]"));
            var opened = (PwmAnalogOutputProperties)_start.Reopen().Elements.Single().Properties;
            Assert.Equal((ModeDiscreteOutput.PWM, 2000, 50), (opened.TypeDiscrete, opened.PeriodPwm, opened.MinimumImpulsePwm));
        }

        [Fact]
        public void AnalogOutput_GivesNoModelAndOnlyAComment()
        {
            var output = _start.Add("AnaloqueOutputModule");

            Assert.Null(output.Model);
            Assert.Null(output.Container);
            Assert.Equal(new[] { "Comment" }, Start.Shown(output.Properties));
            // An analog output gives the device no parameters.
            Assert.Empty(output.GetDeviceParameters(_start.Device));
        }
    }
}
