using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace MasterModbus.Domain
{
    /// <summary>
    /// A slave device polled by the master on one link, with the ids of its variables. The IP address
    /// and port matter on Ethernet only, but are never null, so every device can be compared and
    /// shown the same way. Its tree node and view come from the master's node containers, so as a
    /// project model it has no children, parameters or container of its own.
    /// </summary>
    public sealed class SlaveDeviceModel : IModelInfo
    {
        private readonly List<Guid> _variables = new List<Guid>();
        private IPAddress _ipAddress = IPAddress.Any;

        public SlaveDeviceModel(Guid uniqueId, string name, string interfaceName, InterfaceType interfaceType,
            DeviceAddress address)
        {
            UniqueId = uniqueId;
            Name = name;
            InterfaceName = interfaceName;
            InterfaceType = interfaceType;
            Address = address;
            Protocol = interfaceType == InterfaceType.Ethernet ? ModbusProtocol.TcpIp : ModbusProtocol.Rtu;
        }

        public Guid UniqueId { get; }
        public string Name { get; set; }
        public string InterfaceName { get; set; }
        public InterfaceType InterfaceType { get; set; }
        public DeviceAddress Address { get; set; }
        public string Comment { get; set; } = string.Empty;
        public int AttemptCount { get; set; } = 3;

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public int ResponseTimeout { get; set; } = 1000;

        public ModbusProtocol Protocol { get; set; }

        public IPAddress IpAddress
        {
            get => _ipAddress;
            set => _ipAddress = value ?? IPAddress.Any;
        }

        public uint Port { get; set; } = 502;
        public bool IsElderByteForward { get; set; }
        public bool IsElderRegisterForward { get; set; }
        public bool IsModified { get; set; }

        public IModelInfo ParentModelInfo => null;

        public IEnumerable<Guid> GetAllVariables() => _variables.AsReadOnly();

        public void AddVariable(Guid variableUniqueId) => _variables.Add(variableUniqueId);

        public bool RemoveVariable(Guid variableUniqueId) => _variables.Remove(variableUniqueId);

        public INodeContainer CreateNodeContainer(IModuleHost host) => null;

        public IList<IModelInfo> GetModelChildren() => new List<IModelInfo>();

        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory) =>
            Enumerable.Empty<IParameter>();
    }
}
