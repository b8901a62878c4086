using System;
using MasterModbus.Application;
using MasterModbus.Application.Variables;
using MasterModbus.Domain;
using MasterModbus.Messages.CommandResults;
using MasterModbus.Messages.Commands;
using MasterModbus.Messages.Events;
using Xunit;
using Messages = MasterModbus.Messages;

namespace ElreVio.Tests.MasterModbus
{
    public class VariablesTests
    {
        private readonly Master _master = new Master();
        private readonly Guid _device;
        private readonly Guid _variable;

        /// <summary>A device on COM1 with one new variable: "Variable 1", a Long in register 0 read with 0x03.</summary>
        public VariablesTests()
        {
            _device = _master.DeviceComponent.AddNewSlaveDevice("COM1", InterfaceType.RS485).UniqueId;
            _variable = _master.VariableComponent.AddNewVariableToDevice(_device).UniqueId;
            Device.IsModified = false;
        }

        private SlaveDeviceModel Device => _master.Devices.LoadByUniqueId(_device);

        private VariableModel Variable => _master.Variables.GetByUniqueId(_variable);

        private ChangeValueCommand Edit(VariableType type = VariableType.Long, string name = "Variable 1", string register = "0", int count = 1) =>
            new ChangeValueCommand(type, name, register, count, "0", ModbusFunction.OxO3, _variable, _device, type == VariableType.Boolean);

        /// <summary>A stage that answers what an earlier stage of the editor's chain would have parsed.</summary>
        private sealed class Parsed : IValidateValueProcessor
        {
            private readonly ChangeValueCommandResult _result;

            public Parsed(uint register, int? count = null, ModbusFunction? function = null) =>
                _result = new ChangeValueCommandResult { Register = register, RegisterCount = count, Bit = 0, Function = function };

            public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command) => _result;
        }

        [Fact]
        public void VariablesAndTheirEditsReachTheHost()
        {
            var sent = _master.Last<AddVariableCommand>();
            Assert.Equal(("Variable 1", Messages.VariableType.Long, Messages.ModbusFunction.OxO3, _device),
                (sent.Name, sent.Type, sent.Function, sent.DeviceUniqueId));

            _master.VariableComponent.DisablePollingPeriod(_variable, _device);
            Assert.True(_master.Last<VariablePollingPeriodChangedEvent>().IsDisabled);
            Assert.Equal(-1, _master.VariableComponent.GetVariable(_variable).Period);
            Assert.Throws<OperationCanceledException>(() => _master.VariableComponent.SelectVariableAsCommand(_variable, _device));

            _master.VariableComponent.RemoveVariableFromDeviceByUniqueId(_variable, _device);
            Assert.Equal(_variable, _master.Last<RemoveVariableCommand>().VariableUniqueId);
            Assert.Empty(_master.VariableComponent.GetDeviceVariables(_device));
            Assert.True(Device.IsModified);
        }

        [Fact]
        public void RemoteEditsChangeTheVariableAndMarkItsDevice()
        {
            _master.Remote.UpdateVariableType(VariableType.Float, _variable, _device);
            Assert.True(Device.IsModified);

            Device.IsModified = false;
            _master.Remote.UpdateVariableRegisterCount(2, _variable, _device);
            _master.Remote.UpdateVariableAddress(100, _variable, _device);
            _master.Remote.UpdateVariableName("Level", _variable, _device);
            Assert.Equal((VariableType.Float, 100u, 2, "Level"),
                (Variable.Type, Variable.Register.Address, Variable.Register.Count, Variable.Name));
            Assert.True(Device.IsModified);
        }

        [Theory]
        [InlineData(VariableType.Long, 70000u, 0u, "The register must be in the range 0..65535.")]
        [InlineData(VariableType.Boolean, 4096u, 0u, "The register must be in the range 0..4095.")]
        [InlineData(VariableType.Long, 0u, 1u, "The bit must be in the range 0..15.")]
        [InlineData(VariableType.Boolean, 0u, 16u, "The bit must be in the range 0..15.")]
        public void RemoteEditsOutOfRangeAreRefused(VariableType type, uint register, uint bit, string message)
        {
            _master.Remote.UpdateVariableType(type, _variable, _device);
            var error = Record.Exception(() =>
            {
                _master.Remote.UpdateVariableRegister(register, 1, _variable, _device);
                _master.Remote.UpdateVariableBit(bit, _variable, _device);
            });
            Assert.Equal(message, Assert.IsType<InvalidOperationException>(error).Message);
            Assert.Equal(new Register(0, 1, 0), Variable.Register);
        }

        [Theory]
        [InlineData("Flow", null)]
        [InlineData(" ", "Invalid variable name.")]
        [InlineData("Used", "This variable name is already used.")]
        public void NameMustBeFilledAndUnusedOnEveryDevice(string name, string message)
        {
            var other = _master.DeviceComponent.AddNewSlaveDevice("COM2", InterfaceType.RS485).UniqueId;
            _master.Remote.UpdateVariableName("Used", _master.VariableComponent.AddNewVariableToDevice(other).UniqueId, other);
            var stage = new ValidateVariableNameProcessor(_master.Devices, _master.Variables, _master.Adapter);

            var error = Record.Exception(() => _master.VariableComponent.SetVariableName(Edit(name: name), stage));

            Assert.Equal(message, error?.Message);
            Assert.Equal(message == null ? name : "Variable 1", Variable.Name);
            Assert.Equal(message == null, Device.IsModified);
            if (message == null)
            {
                Assert.Equal(name, _master.Last<VariableNameChangedEvent>().Name);
            }
        }

        [Fact]
        public void RegisterCountMustSuitTheType()
        {
            _master.VariableComponent.SetVariableRegisterCount(Edit(count: 2), new ValidateRegisterCountProcessor());
            Assert.Equal(2, Variable.Register.Count);

            Assert.Throws<InvalidOperationException>(() => _master.VariableComponent.SetVariableRegisterCount(
                Edit(VariableType.Boolean, count: 2), new ValidateRegisterCountProcessor()));
            Assert.Equal(2, Variable.Register.Count);
        }

        [Theory]
        [InlineData(VariableType.Long, 1, 65535u, null)]
        [InlineData(VariableType.Long, 2, 65535u, "The register must be in the range 0..65534.")]
        [InlineData(VariableType.Boolean, 1, 4096u, "The register must be in the range 0..4095.")]
        public void RegisterRangeDependsOnTypeAndCount(VariableType type, int count, uint register, string message)
        {
            var error = Record.Exception(() => _master.VariableComponent.SetVariableRegister(
                Edit(type, count: count), new ValidateRegisterRangeProcessor(new Parsed(register))));

            Assert.Equal(message, error?.Message);
            Assert.Equal(message == null ? register : 0u, Variable.Register.Address);
        }

        [Fact]
        public void AFullLayoutGoesToTheHostWhichRefusesAnOverlap()
        {
            _master.VariableComponent.SetVariableRegister(Edit(register: "10", count: 2),
                new ValidateVariableAddressIntersectingProcessor(_master.Devices, _master.Adapter, new Parsed(10, 2, ModbusFunction.Ox1O)));
            var sent = _master.Last<ChangeVariableRegisterCommand>();
            Assert.Equal((10u, 2, Messages.ModbusFunction.Ox1O, _variable), (sent.Register, sent.RegisterCount, sent.Function, sent.VariableUniqueId));
            Assert.Equal((10u, 2, ModbusFunction.Ox1O), (Variable.Register.Address, Variable.Register.Count, Variable.Function));

            var overlapping = Guid.NewGuid();
            _master.Intersection = new VariablesIntersectedResult("Overlaps", new[] { overlapping });
            var error = Assert.Throws<VariableAddressesIntersectedException>(() => _master.VariableComponent.SetVariableRegister(
                Edit(register: "20"), new ValidateVariableAddressIntersectingProcessor(_master.Devices, _master.Adapter, new Parsed(20, 1, ModbusFunction.OxO3))));
            Assert.Equal(new[] { overlapping }, error.IntersectedVariableGuids);
            Assert.Equal(10u, Variable.Register.Address);
        }
    }
}
