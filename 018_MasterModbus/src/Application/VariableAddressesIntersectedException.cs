/*
 * Exception that carries the unique ids of the variables whose addresses intersect, alongside its
 * message.
 */
using MasterModbus.Domain.Exceptions;
using System;
using System.Runtime.Serialization;

namespace MasterModbus.Application
{
    public class VariableAddressesIntersectedException : Exception
    {
        /// <summary>
        /// Set only by the message-and-ids constructor; it stays null when any other constructor is
        /// used.
        /// </summary>
        public Guid[] IntersectedVariableGuids { get; }

        public VariableAddressesIntersectedException() { }

        public VariableAddressesIntersectedException(string message, Guid[] intersectedVariableGuids)
            : base(message)
        {
            IntersectedVariableGuids = intersectedVariableGuids;
        }

        public VariableAddressesIntersectedException(string message, Exception inner) : base(message, inner) { }
        protected VariableAddressesIntersectedException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
