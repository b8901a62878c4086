/*
 * Immutable description of one Modbus slave device: its identity, protocol, interface and address
 * settings, network endpoint, attempt and timeout limits, two boolean flags and the Guids of its
 * variables. The constructor copies each argument straight into a get-only property without
 * validating it.
 */
using System;
using System.Net;

namespace MasterModbus.Messages
{
    public sealed class SlaveDeviceData
    {
        public Guid UniqueId { get; }

        public string Name { get; }

        public ModbusProtocol Protocol { get; }

        public int InterfaceType { get; }

        public int Address { get; }

        public string InterfaceName { get; }

        public int AttemptCount { get; }

        public int ResponseTimeout { get; }

        public IPAddress IpAddress { get; }

        /// <summary>
        /// Because the port is a uint it cannot be negative, although values above 65535 are not
        /// rejected here.
        /// </summary>
        public uint Port { get; }

        public string Comment { get; }

        public bool IsElderRegisterForward { get; }

        public bool IsElderByteForward { get; }

        /// <summary>
        /// This keeps the caller's array reference, so later changes the caller makes to that array
        /// show through this property.
        /// </summary>
        public Guid[] Variables { get; }

        /// <summary>
        /// Parameter order differs from property order: interfaceType comes before protocol, so
        /// callers passing positional arguments must follow this list.
        /// </summary>
        public SlaveDeviceData(Guid deviceUniqueId, string name, int interfaceType, ModbusProtocol protocol,
            int address, string interfaceName, int attemptCount, int responseTimeout,
            IPAddress ipAddress, uint port, string comment,
            bool isElderRegisterForward, bool isElderByteForward, Guid[] variables)
        {
            UniqueId = deviceUniqueId;
            Name = name;
            InterfaceType = interfaceType;
            Protocol = protocol;
            Address = address;
            InterfaceName = interfaceName;
            AttemptCount = attemptCount;
            ResponseTimeout = responseTimeout;
            IpAddress = ipAddress;
            Port = port;
            Comment = comment;
            IsElderRegisterForward = isElderRegisterForward;
            IsElderByteForward = isElderByteForward;
            Variables = variables;
        }
    }
}
