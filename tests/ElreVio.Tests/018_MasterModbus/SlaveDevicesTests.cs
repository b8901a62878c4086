using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using MasterModbus.Application.Exceptions;
using MasterModbus.Domain;
using MasterModbus.Domain.Events;
using MasterModbus.Domain.Exceptions;
using MasterModbus.Messages.Commands;
using Owen.General;
using Xunit;
using Messages = MasterModbus.Messages;

namespace ElreVio.Tests.MasterModbus
{
    public class SlaveDevicesTests
    {
        private readonly Master _master = new Master();

        private Guid Add(string interfaceName) => _master.DeviceComponent
            .AddNewSlaveDevice(interfaceName, interfaceName == "ETH" ? InterfaceType.Ethernet : InterfaceType.RS485).UniqueId;

        private void SetAddress(string address, Guid device) => _master.DeviceComponent.SetAddress(address, InterfaceType.RS485,
            _master.DeviceComponent.GetInterfaceName(device), "0.0.0.0", "502", device);

        private void Move(Guid device, string interfaceName, string address) => _master.DeviceComponent.SetInterfaceName(
            interfaceName, "RS-485 2", InterfaceType.RS485, address, "0.0.0.0", "502", device);

        [Fact]
        public void AddsDevicesWithTheNextFreeNameAndTheFirstFreeAddressOfTheirLink()
        {
            var added = new List<SlaveDeviceAddedEvent>();
            using (DomainEvents.RegisterHandler<SlaveDeviceAddedEvent>(added.Add))
            {
                Add("COM1");
                Add("COM1");
                Add("COM2");
            }

            Assert.Equal(new[] { ("Device 1", 1), ("Device 2", 2), ("Device 3", 1) }, added.Select(e => (e.Name, e.Address)));
            var sent = _master.Last<AddSlaveDeviceCommand>().Device;
            Assert.Equal(("Device 3", 1, "COM2"), (sent.Name, sent.Address, sent.InterfaceName));
            Assert.True(_master.DeviceComponent.GetModelInfoByUniqueId(sent.UniqueId).IsModified);
        }

        [Fact]
        public void EditedSettingsReachTheHostUnderTheirOwnNames()
        {
            var device = Add("COM1");
            _master.DeviceComponent.SetDeviceName("Pump", device);
            _master.DeviceComponent.SetProtocol(ModbusProtocol.Ascii, device);
            _master.DeviceComponent.SetElderByteForward(true, device);

            var sent = _master.Last<UpdateSlaveDeviceCommand>().Device;
            Assert.Equal(("Pump", Messages.ModbusProtocol.Ascii), (sent.Name, sent.Protocol));
            Assert.True(sent.IsElderByteForward);
            Assert.False(sent.IsElderRegisterForward);
        }

        [Fact]
        public void RemovesADeviceWithItsVariablesAndFreesItsNameAndAddress()
        {
            var device = Add("COM1");
            var variable = _master.VariableComponent.AddNewVariableToDevice(device).UniqueId;
            var removed = new List<SlaveDeviceRemovedEvent>();
            using (DomainEvents.RegisterHandler<SlaveDeviceRemovedEvent>(removed.Add))
            {
                _master.DeviceComponent.RemoveDeviceByUniqueId(device);
            }

            Assert.Null(_master.Variables.GetByUniqueId(variable));
            Assert.Equal(device, _master.Last<RemoveSlaveDeviceCommand>().DeviceUniqueId);
            Assert.Equal(device, removed.Single().DeviceUniqueId);
            var again = _master.DeviceComponent.AddNewSlaveDevice("COM1", InterfaceType.RS485);
            Assert.Equal(("Device 1", 1), (again.Name, again.Address));
        }

        [Fact]
        public void ChangesTheAddressUnlessAnotherDeviceOnTheLinkHasIt()
        {
            Add("COM1");
            var device = Add("COM1");
            SetAddress("5", device);
            Assert.Equal(5, _master.Last<UpdateSlaveDeviceCommand>().Device.Address);

            var error = Assert.Throws<DeviceWithThisAddressExistAlreadyException>(() => SetAddress("1", device));
            Assert.Contains("Device 1", error.Message);
            Assert.Equal(5, _master.DeviceComponent.GetAddress(device));
        }

        [Fact]
        public void MovesADeviceToALinkWithRoomAndNoDeviceAtItsAddress()
        {
            var device = Add("COM1");
            Add("COM2");
            var last = Add("COM2");
            Assert.Throws<InterfaceBusyException>(() => Move(device, "COM2", "3"));

            _master.DeviceComponent.RemoveDeviceByUniqueId(last);
            var error = Assert.Throws<DeviceWithThisAddressExistAlreadyException>(() => Move(device, "COM2", "1"));
            Assert.Equal("Interface RS-485 2 already has device Device 2 with address 1.", error.Message);

            Move(device, "COM2", "3");
            Assert.Equal(("COM2", 3), (_master.DeviceComponent.GetInterfaceName(device), _master.DeviceComponent.GetAddress(device)));
        }

        [Fact]
        public void EthernetDevicesClashOnlyOnTheSameAddressIpAddressAndPort()
        {
            var first = Add("ETH");
            var second = Add("ETH");
            _master.DeviceComponent.SetAddress("1", InterfaceType.Ethernet, "ETH", "0.0.0.0", "503", second);
            _master.DeviceComponent.SetIpAddress("10.0.0.1", "ETH", InterfaceType.Ethernet, "1", "502", first);
            _master.DeviceComponent.SetIpAddress("10.0.0.1", "ETH", InterfaceType.Ethernet, "1", "503", second);
            Assert.Equal(IPAddress.Parse("10.0.0.1"), _master.DeviceComponent.GetIpAddress(second));

            Assert.Throws<DeviceWithThisAddressExistAlreadyException>(() =>
                _master.DeviceComponent.SetPort("502", "ETH", InterfaceType.Ethernet, "1", "10.0.0.1", second));
            Assert.Equal(503u, _master.DeviceComponent.GetPort(second));
        }

        [Theory]
        [InlineData("0", "0.0.0.0", "502", typeof(DeviceAddressException))]
        [InlineData("248", "0.0.0.0", "502", typeof(DeviceAddressException))]
        [InlineData("99999999999", "0.0.0.0", "502", typeof(DeviceAddressException))]
        [InlineData("1", "300.1.1.1", "502", typeof(DeviceIpAddressException))]
        [InlineData("1", "0.0.0.0", "-1", typeof(DevicePortException))]
        [InlineData("1", "0.0.0.0", "99999999999", typeof(DevicePortException))]
        public void RefusesLinkSettingsThatCannotBeRead(string address, string ipAddress, string port, Type error)
        {
            var device = Add("ETH");
            Assert.IsType(error, Record.Exception(() =>
                _master.DeviceComponent.SetAddress(address, InterfaceType.Ethernet, "ETH", ipAddress, port, device)));
            Assert.Equal(1, _master.DeviceComponent.GetAddress(device));
        }
    }
}
