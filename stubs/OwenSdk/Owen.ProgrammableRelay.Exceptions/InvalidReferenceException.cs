// Stand-in for the IDE SDK's error of a reference to a variable that does not fit where it is used.
using System;

namespace Owen.ProgrammableRelay.Exceptions
{
    public class InvalidReferenceException : Exception
    {
        public InvalidReferenceException(BaseReferenceToVariableDescriptor reference, IVariableDescriptor variableDescriptor)
            : base($"The variable {variableDescriptor.NameVariable} of type {Owen.General.EnumHelper.GetDescription(variableDescriptor.TypeVariable)} does not fit {reference.GetPath()}.")
        {
            Reference = reference;
            VariableDescriptor = variableDescriptor;
        }

        public BaseReferenceToVariableDescriptor Reference { get; }

        public IVariableDescriptor VariableDescriptor { get; }
    }
}
