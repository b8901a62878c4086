/*
 * Serializable exception offering the empty, message and message-with-inner constructors plus the
 * protected deserialization constructor. It adds no fields beyond the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace MasterModbus.Application.Exceptions
{
    [Serializable]
    public class DevicePortException : Exception
    {
        public DevicePortException()
        {
        }

        public DevicePortException(string message)
            : base(message)
        {
        }

        public DevicePortException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected DevicePortException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
