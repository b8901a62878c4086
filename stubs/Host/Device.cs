// Stand-in for the connected device: its description, its connection, its parameter memory (written and read
// through the parameters that it hands out as the IDE's IDeviceParameterFactory; a write-only one is not read)
// and its password.
using System;
using System.Collections.Generic;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Series200;

namespace Host
{
    public sealed class Device : IDeviceParameterFactory
    {
        public Device()
        {
            Password = new DevicePassword(this);
        }

        public DeviceInstanceInfo Info { get; } = new DeviceInstanceInfo { DeviceUniqueId = Guid.NewGuid() };

        public DeviceDescription Description { get; } = CreateDescription();

        public bool IsOnline { get; set; } = true;

        /// <summary>Parameter values by address (name, and [index] where it has one).</summary>
        public Dictionary<string, string> Memory { get; } = new Dictionary<string, string>();

        public DevicePassword Password { get; }

        public IParameter Create(string name, Type type, int index, string description, bool readOnly)
            => new DeviceParameter(name, type, index, description, readOnly);

        public void Write(IEnumerable<IParameter> parameters)
        {
            EnsureOnline();
            foreach (DeviceParameter parameter in parameters)
            {
                if (!parameter.ReadOnly)
                {
                    Memory[parameter.Address] = parameter.Value;
                }
            }
        }

        public void Read(IEnumerable<IParameter> parameters)
        {
            EnsureOnline();
            foreach (DeviceParameter parameter in parameters)
            {
                if (!parameter.WriteOnly && Memory.TryGetValue(parameter.Address, out var value))
                {
                    parameter.Value = value;
                }
            }
        }

        public void EnsureOnline()
        {
            if (!IsOnline)
            {
                throw new DeviceOfflineException();
            }
        }

        /// <summary>
        /// What the device is: its inputs and outputs, two RS-485 interfaces (whose models the current
        /// model factory makes), registers 512 to 767 reachable over the network, Modbus master support,
        /// floats, texts in code page 1251.
        /// </summary>
        private static DeviceDescription CreateDescription()
        {
            var description = InputsOutputs.Create();
            description.CanFloat = true;
            description.CodePage = 1251;
            description.MasterModbus.Supported = true;
            description.Architecture.StorageDescriptions.Add(new StorageDescription(new[] { new AddressOutside { AddressRegister = "512", Count = 256 } }) { StorageType = StorageType.Network });
            for (var slot = 0; slot < 2; slot++)
            {
                description.Rs485Interfaces.Add(new Rs485InterfaceDescription { ModelFactory = "ElreVio.InterfaceRs485.Factories.InterfaceRs485ModelFactory", CanAdd = true, CanRemove = true });
            }
            return description;
        }
    }
}
