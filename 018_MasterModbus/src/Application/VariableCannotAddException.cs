/*
 * Exception signalling that a variable cannot be added; it has the standard constructors,
 * including the serialization one, and holds no data beyond message and inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace MasterModbus.Application
{
    public class VariableCannotAddException : Exception
    {
        public VariableCannotAddException() { }

        public VariableCannotAddException(string message) : base(message) { }
        public VariableCannotAddException(string message, Exception inner) : base(message, inner) { }
        protected VariableCannotAddException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
