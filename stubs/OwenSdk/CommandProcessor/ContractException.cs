// Stand-in for the vendor library CommandProcessor: a command failed in the processor that handled it.
using System;

namespace CommandProcessor
{
    public class ContractException : Exception
    {
        public ContractException(string message) : base(message)
        {
        }

        public ContractException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
