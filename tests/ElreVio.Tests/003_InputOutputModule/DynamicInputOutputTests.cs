using System;
using System.Linq;
using ElreVio.InputOutputModule.Models;
using Host;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using Xunit;

namespace ElreVio.Tests.InputOutput
{
    // 003's container-described input as the start joins it: its parameters from the host's container, its
    // mode (from the pin type, then set by value) deciding the port type, its project file.
    [Collection("Host")]
    public class DynamicInputOutputTests : IDisposable
    {
        private readonly Start _start = new Start();
        private readonly InputOutputElement _input;

        public DynamicInputOutputTests()
        {
            // Every test starts from a freshly added element, so its mode is the one taken from
            // the pin.
            _input = _start.Add("DynamicInputOutputModule");
        }

        public void Dispose() => _start.Dispose();

        private IDynamicContainerProperty Container => (IDynamicContainerProperty)_input.Properties;

        /// <summary>
        /// The mode is the first parameter model ("Input mode").
        /// </summary>
        private object Mode => _input.Properties.GetParameterModels().First().ParameterValue;

        [Fact]
        public void Add_TakesTheContainersParametersAndTheModeOfItsPin()
        {
            Assert.Equal(new[] { "Input mode", "Filter" }, _input.Properties.GetParameterModels().Select(p => p.Name));
            Assert.Equal("0", Mode);
            // The starting mode "0" is the value the host's container holds for the pin.
            Assert.Equal("0", _start.Project.Host.Containers.Values[(Containers.UniversalInput, Containers.ModeId, "Mode")]);
            Assert.True(Container.ContainsParameter(102));
            Assert.Empty(_input.GetDeviceParameters(_start.Device));
        }

        [Fact]
        public void ModeValue_SetsThePortTypeOrIsRefused()
        {
            var device = _start.Device.Description;

            Assert.True(Container.SetModeParameterValue(Containers.ModeId, "1", device).IsValid);
            Assert.Equal((VariableType.DiscretDataGram, "1"), (_input.PortType, Mode));

            // "7" is refused as a mode but accepted for parameter 102. After both calls the mode
            // is still "1".
            Assert.False(Container.SetModeParameterValue(Containers.ModeId, "7", device).IsValid);
            Assert.True(Container.SetModeParameterValue(102, "7", device).IsValid);
            Assert.Equal("1", Mode);
        }

        [Fact]
        public void SaveAndOpen_KeepTheParametersAndTheComment()
        {
            Container.SetModeParameterValue(Containers.ModeId, "1", _start.Device.Description);
            _input.Properties.Comment = "level switch";

            var opened = _start.Reopen().Elements.Single();

            Assert.Equal(new[] { "Input mode", "Filter" }, opened.Properties.GetParameterModels().Select(p => p.Name));
            // Filter was never set here, so "10" is the value it was added with.
            Assert.Equal(new[] { "1", "10" }, opened.Properties.GetParameterModels().Select(p => p.ParameterValue.ToString()));
            Assert.Equal("level switch", opened.Properties.Comment);
        }

        [Fact]
        public void CloneThenCopyTo_GivesAnElementOfItsOwn()
        {
            // Clone is followed by CopyTo to fill it. A comment set on the clone must not reach
            // the original, which stays null.
            var clone = (IDynamicElementProperties)((ICloneable)_input.Properties).Clone();
            ((ICopyable)_input.Properties).CopyTo(clone);
            clone.Comment = "copy";

            Assert.Null(_input.Properties.Comment);
            Assert.Equal(new[] { "Input mode", "Filter" }, ((DynamicInputOutputModel)clone.Model).ParameterModels.Select(p => p.Name));
        }
    }
}
