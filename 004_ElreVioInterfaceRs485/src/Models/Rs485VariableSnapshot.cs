/*
 * An immutable, flat record of one RS-485 variable. It is written by
 * Rs485VariableModel.CreateSnapshot and read by FromSnapshot. Links to other variables and to the
 * owning device are held as Guids, where Guid.Empty means no link and makes FromSnapshot skip that
 * link's discovery event.
 */
using System;
using Owen.ProgrammableRelay;

namespace ElreVio.InterfaceRs485.Models
{
    public class Rs485VariableSnapshot
    {
        public Guid UniqueId { get; }
        public string Name { get; }
        public VariableType DataType { get; }
        public uint Register { get; }
        /// <summary>
        /// Register count as stored on the model; GetRegisterCount only reads it back for string
        /// variables.
        /// </summary>
        public int RegisterCount { get; }
        /// <summary>
        /// Bit position within the register, used only when a coil or discrete-input function makes
        /// the address bit-based.
        /// </summary>
        public uint BitNumber { get; }
        public Rs485ReadFunction ReadFunction { get; }
        public Rs485WriteFunction WriteFunction { get; }
        public Guid StartReadingVariable { get; }
        public Guid StartWritingVariable { get; }
        public Guid RwStatusVariable { get; }
        public string Comment { get; }
        public Guid OwnerDevice { get; }
        /// <summary>
        /// Null means the value was not recorded; the rebuilt model then reads it as false.
        /// </summary>
        public bool? WritedVariableToChanged { get; }

        public Rs485VariableSnapshot(
            Guid uniqueId, string name, VariableType dataType,
            uint register, int registerCount, uint bitNumber,
            Rs485ReadFunction readFunction, Rs485WriteFunction writeFunction,
            Guid startReadingVariable, Guid startWritingVariable, Guid rwStatusVariable,
            string comment,
            Guid ownerDeviceId,
            bool? writedVariableToChanged)
        {
            UniqueId = uniqueId;
            Name = name;
            DataType = dataType;
            Register = register;
            RegisterCount = registerCount;
            BitNumber = bitNumber;
            ReadFunction = readFunction;
            WriteFunction = writeFunction;
            StartReadingVariable = startReadingVariable;
            StartWritingVariable = startWritingVariable;
            RwStatusVariable = rwStatusVariable;
            Comment = comment;
            OwnerDevice = ownerDeviceId;
            WritedVariableToChanged = writedVariableToChanged;
        }
    }
}
