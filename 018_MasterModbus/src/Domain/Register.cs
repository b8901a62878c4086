using System;
using System.Collections.Generic;
using Owen.General;

namespace MasterModbus.Domain
{
    /// <summary>
    /// Where a variable lies in the slave device: start register, register count and, for a Boolean,
    /// the bit. A Boolean's coil number is Address * 16 + BitNumber, so its registers end at 4095.
    /// </summary>
    public sealed class Register : ValueObject<Register>
    {
        public const uint MaxBit = 15;

        public uint Address { get; }
        public int Count { get; }
        public uint BitNumber { get; }

        public Register(uint address, int count, uint bitNumber)
        {
            Address = address;
            Count = count;
            BitNumber = bitNumber;
        }

        /// <summary>
        /// Throws ArgumentException when the count does not suit the type (Boolean 1, Long 1 or 2,
        /// Float 2) or the address lies past GetMaxRegister.
        /// </summary>
        public Register ChangeAddress(uint address, int count, VariableType type)
        {
            var result = new Register(address, count, BitNumber);
            if (!IsCountAllowed(count, type) || address > result.GetMaxRegister(type))
            {
                throw new ArgumentException(null, nameof(address));
            }

            return result;
        }

        /// <summary>
        /// Only a Boolean has a bit, 0..15; any other type keeps bit 0.
        /// </summary>
        public Register ChangeBit(uint bit, VariableType type)
        {
            if (bit > (type == VariableType.Boolean ? MaxBit : 0))
            {
                throw new ArgumentException(null, nameof(bit));
            }

            return new Register(Address, Count, bit);
        }

        /// <summary>
        /// Highest start register for this register's count and the given type.
        /// </summary>
        public uint GetMaxRegister(VariableType type)
        {
            if (Count == 2)
            {
                return ushort.MaxValue - 1;
            }

            return type == VariableType.Boolean ? 4095u : ushort.MaxValue;
        }

        private static bool IsCountAllowed(int count, VariableType type) =>
            count == 1 && (type == VariableType.Boolean || type == VariableType.Long)
            || count == 2 && (type == VariableType.Float || type == VariableType.Long);

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return Address;
            yield return Count;
            yield return BitNumber;
        }
    }
}
