using System;
using System.Runtime.Serialization;

namespace MasterModbus.Domain.Exceptions
{
    /// <summary>
    /// The link chosen for a device has no room for another device.
    /// </summary>
    [Serializable]
    public class InterfaceBusyException : Exception
    {
        public InterfaceBusyException()
        {
        }

        public InterfaceBusyException(string message)
            : base(message)
        {
        }

        public InterfaceBusyException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected InterfaceBusyException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
