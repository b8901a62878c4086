// Stand-in for the connected device: its connection, its parameter memory (written and read through the
// parameters that it hands out as the IDE's IDeviceParameterFactory) and its password.
using System;
using System.Collections.Generic;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;

namespace Host
{
    public sealed class Device : IDeviceParameterFactory
    {
        public Device()
        {
            Password = new DevicePassword(this);
        }

        public DeviceInstanceInfo Info { get; } = new DeviceInstanceInfo { DeviceUniqueId = Guid.NewGuid() };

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
                if (Memory.TryGetValue(parameter.Address, out var value))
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
    }
}
