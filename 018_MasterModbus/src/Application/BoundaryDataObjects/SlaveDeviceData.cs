/*
 * Carries a slave device's settings across the application boundary as an immutable snapshot. It
 * holds the connection fields (interface, address, IP address, port, protocol), the byte and
 * register order flags, the attempt count, the response timeout, and the Guids of the device's
 * variables. Outside callers build it with the public constructor, while FromModel copies a
 * SlaveDeviceModel field by field. ISlaveDevicesComponent and IOutputAdapter pass it in and out.
 */
using System;
using System.Linq;
using System.Net;
using MasterModbus.Domain;
namespace MasterModbus.Application.BoundaryDataObjects
{
    public sealed class SlaveDeviceData
    {
        public Guid UniqueId { get; }
        public string Name { get; }
        public InterfaceType InterfaceType { get; }
        public string InterfaceName { get; }
        public int Address { get; }
        public string Comment { get; }
        public int AttemptCount { get; }
        public ModbusProtocol Protocol { get; }
        public IPAddress IpAddress { get; }
        public uint Port { get; }
        public bool IsElderByteForward { get; }
        public bool IsElderRegisterForward { get; }
        public int ResponseTimeout { get; }
        /// <summary>
        /// The array reference is stored as given, so a caller that keeps the same array can still
        /// change its elements after construction.
        /// </summary>
        public Guid[] Variables { get; }

        public SlaveDeviceData(Guid uniqueId,
            string name,
            InterfaceType interfaceType,
            string interfaceName,
            int address,
            string comment,
            int attemptCount,
            ModbusProtocol protocol,
            IPAddress ipAddress,
            uint port,
            bool isElderByteForward,
            bool isElderRegisterForward,
            int responseTimeout,
            Guid[] variables)
        {
            UniqueId = uniqueId;
            Name = name;
            InterfaceType = interfaceType;
            InterfaceName = interfaceName;
            Address = address;
            Comment = comment;
            AttemptCount = attemptCount;
            Protocol = protocol;
            IpAddress = ipAddress;
            Port = port;
            IsElderByteForward = isElderByteForward;
            IsElderRegisterForward = isElderRegisterForward;
            ResponseTimeout = responseTimeout;
            Variables = variables;
        }

        /// <summary>
        /// Copies the model into a new snapshot and reads the address through model.Address.Value.
        /// ToArray turns the variable list into a fresh array, so later additions to or removals
        /// from the model's variables do not show up in this snapshot.
        /// </summary>
        internal static SlaveDeviceData FromModel(SlaveDeviceModel model)
        {
            return new SlaveDeviceData(model.UniqueId, model.Name, model.InterfaceType, model.InterfaceName, model.Address.Value,
                model.Comment, model.AttemptCount, model.Protocol, model.IpAddress, model.Port, model.IsElderByteForward,
                model.IsElderRegisterForward, model.ResponseTimeout, model.GetAllVariables().ToArray());
        }
    }
}
