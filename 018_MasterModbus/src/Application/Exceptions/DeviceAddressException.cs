/*
 * Serializable exception with the usual constructors: none, message, message plus inner exception,
 * and the protected one used for deserialization. It adds no data of its own.
 */
using System;
using System.Runtime.Serialization;

namespace MasterModbus.Application.Exceptions
{
    [Serializable]
    public class DeviceAddressException : Exception
    {
        public DeviceAddressException()
        {
        }

        public DeviceAddressException(string message)
            : base(message)
        {
        }

        public DeviceAddressException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected DeviceAddressException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
