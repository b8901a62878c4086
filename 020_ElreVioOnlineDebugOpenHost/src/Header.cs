/*
 * The one-byte header of each request and response: a seven-bit command number and a toggle bit.
 * It is compared by value, which is how commands decide whether the device accepted a request.
 */
using System.Collections.Generic;
using Owen.General;

namespace ElreVio.OnlineDebugOpenHost
{
    public sealed class Header : ValueObject<Header>
    {
        private readonly byte _commandNumber;
        private readonly bool _toggleBit;

        public Header(byte commandNumber, bool toggleBit)
        {
            // Format shifts the number left by one, so only values 0 to 127 fit in the byte.
            if (commandNumber > 127)
            {
                throw new System.InvalidOperationException();
            }

            _commandNumber = commandNumber;
            _toggleBit = toggleBit;
        }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return _commandNumber;
            yield return _toggleBit;
        }

        public IEnumerable<byte> Format()
        {
            // The command goes in bits 1 to 7 and the toggle in bit 0. For example, command 6 with
            // the toggle set formats as 0x0D, and with it clear as 0x0C.
            yield return (byte)((_commandNumber << 1) | (_toggleBit ? (byte)0x01 : (byte)0x00));
        }

        public bool VerifyCommandNumber(Header other)
        {
            return _commandNumber == other._commandNumber;
        }

        public bool VerifyToggleBit(Header other)
        {
            return _toggleBit == other._toggleBit;
        }
    }
}
