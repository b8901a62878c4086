using System;
using System.Runtime.Serialization;

namespace MasterModbus.Domain.Exceptions
{
    /// <summary>
    /// Another device on the same link already has this address (and, on Ethernet, this IP address and port).
    /// </summary>
    [Serializable]
    public class DeviceWithThisAddressExistAlreadyException : Exception
    {
        public DeviceWithThisAddressExistAlreadyException()
        {
        }

        public DeviceWithThisAddressExistAlreadyException(string message)
            : base(message)
        {
        }

        public DeviceWithThisAddressExistAlreadyException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected DeviceWithThisAddressExistAlreadyException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
