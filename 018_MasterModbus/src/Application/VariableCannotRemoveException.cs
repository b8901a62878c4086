/*
 * Exception signalling that a variable cannot be removed. It has the standard four constructors
 * and holds no extra data, and it is marked [Serializable] so that its protected serialization
 * constructor can rebuild it.
 */
namespace MasterModbus.Application
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class VariableCannotRemoveException : Exception
    {
        public VariableCannotRemoveException()
        {
        }

        public VariableCannotRemoveException(string message)
            : base(message)
        {
        }

        public VariableCannotRemoveException(
            string message,
            Exception inner)
            : base(message, inner)
        {
        }
        protected VariableCannotRemoveException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        { }
    }
}
