// Stand-in for the IDE SDK's error of a reference whose variable does not fit where it is used.
using System;

namespace Owen.ProgrammableRelay.Exceptions
{
    [Serializable]
    public class InvalidReferenceException : Exception
    {
        public InvalidReferenceException(BaseReferenceToVariableDescriptor reference, IVariableDescriptor descriptor)
            : base(descriptor.NameVariable + ": " + reference.GetPath())
        {
            Reference = reference;
            Descriptor = descriptor;
        }

        public BaseReferenceToVariableDescriptor Reference { get; }

        public IVariableDescriptor Descriptor { get; }
    }
}
