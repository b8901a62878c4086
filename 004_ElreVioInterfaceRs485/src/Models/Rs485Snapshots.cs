/*
 * Immutable records of an RS-485 device and an RS-485 interface. Their constructors copy the
 * incoming sequences into arrays, so later changes to the source collections do not show in a
 * snapshot. Links to other objects such as the status variable or the parent model are held as
 * Guids rather than references.
 */
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay.ModbusDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.InterfaceRs485.Models
{
    /// <summary>
    /// Captures one device's addressing, byte and register order flags, polling timing, variables
    /// and metadata.
    /// </summary>
    public sealed class Rs485DeviceSnapshot
    {
        public int Version { get; }
        public Guid UniqueId { get; }
        public uint Address { get; }
        
        public Rs485Mode Rs485Mode { get; }
        public bool IsElderRegForward { get; }
        public bool IsElderByteForward { get; }

        /// <summary>
        /// The array is a new container, but it holds the same live Rs485VariableModel objects, so
        /// later edits to those variables show through the snapshot.
        /// </summary>
        public Rs485VariableModel[] Rs485Variables { get; }

        public uint Polling { get; }
        public uint TimeOut { get; }
        public uint Attempts { get; }

        public string Comment { get; }

        /// <summary>
        /// Identifiers of the linked status and enable-polling variables, and of the parent model
        /// below.
        /// </summary>
        public Guid StatusVariable { get; }
        public Guid EnablePollingVariable { get; }

        public Guid ParentModel { get; }
        
        public bool IsModified { get; }

        public DeviceMetaDataSnapshot MetaData { get; }

        public Rs485DeviceSnapshot(
            Guid uniqueId, uint address,
            Rs485Mode rs485Mode, bool isElderRegForward, bool isElderByteForward,
            IEnumerable<Rs485VariableModel> rs485Variables,
            uint polling, uint timeOut, uint attempts,
            string comment,
            Guid statusVariable, Guid enablePollingVariable,
            Guid parentModel,
            bool isModified,
            DeviceMetaDataSnapshot metaData,
            int version)
        {
            UniqueId = uniqueId;
            Address = address;

            Rs485Mode = rs485Mode;
            IsElderRegForward = isElderRegForward;
            IsElderByteForward = isElderByteForward;
            // ToArray evaluates a lazy sequence once, at this point, and a null sequence throws
            // ArgumentNullException.
            Rs485Variables = rs485Variables.ToArray();

            Polling = polling;
            TimeOut = timeOut;
            Attempts = attempts;

            Comment = comment;
            
            StatusVariable = statusVariable;
            EnablePollingVariable = enablePollingVariable;
            
            ParentModel = parentModel;
            
            IsModified = isModified;

            MetaData = metaData;

            Version = version;
        }
    }

    /// <summary>
    /// Captures one interface slot's serial line settings, protocol, timeout and the devices
    /// attached to it.
    /// </summary>
    public sealed class Rs485InterfaceSnapshot
    {
        public Guid UniqueId { get; }
        /// <summary>
        /// This Version is uint, while the device snapshot's Version is int.
        /// </summary>
        public uint Version { get; }
        public IModelInfo[] Devices { get; }
        public string Description { get; }
        public string Comment { get; }
        public uint SlotNumber { get; }
        public Rs485Mode Rs485Mode { get; }
        public Rs485Protocol Protocol { get; }
        public Rs485Speed Speed { get; }
        public Rs485StopBitsCount StopBitCount { get; }
        public Rs485Parity Parity { get; }
        public Rs485DataBits DataBits { get; }
        public uint Timeout { get; }
        public bool IsModified { get; }

        public Rs485InterfaceSnapshot(
            Guid uniqueId,
            uint version, 
            IEnumerable<IModelInfo> devices, 
            string description, string comment,
            uint slotNumber,
            Rs485Mode rs485Mode, Rs485Protocol protocol,
            Rs485Speed speed, Rs485StopBitsCount stopBitCount, Rs485Parity parity, Rs485DataBits dataBits, uint timeout,
            bool isModified)
        {
            // As with the variables above, only the container is copied; the IModelInfo objects
            // are shared.
            Devices = devices.ToArray();
            Version = version;
            UniqueId = uniqueId;
            Description = description;
            Comment = comment;
            SlotNumber = slotNumber;
            Rs485Mode = rs485Mode;
            Protocol = protocol;
            Speed = speed;
            StopBitCount = stopBitCount;
            Parity = parity;
            DataBits = dataBits;
            Timeout = timeout;
            IsModified = isModified;
        }
    }
}
