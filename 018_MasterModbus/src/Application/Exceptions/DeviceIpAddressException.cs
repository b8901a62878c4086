using System;
using System.Runtime.Serialization;

namespace MasterModbus.Application.Exceptions
{
    /// <summary>
    /// The IP address typed for a device cannot be read.
    /// </summary>
    [Serializable]
    public class DeviceIpAddressException : Exception
    {
        public DeviceIpAddressException()
        {
        }

        public DeviceIpAddressException(string message)
            : base(message)
        {
        }

        public DeviceIpAddressException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor that goes with [Serializable], so the exception can be rebuilt
        /// from SerializationInfo.
        /// </summary>
        protected DeviceIpAddressException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
