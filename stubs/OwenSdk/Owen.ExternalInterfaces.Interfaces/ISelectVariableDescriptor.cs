// Stand-in for the IDE SDK's variable picker: the user chooses a variable of the given types (null: cancelled); stubs/Host implements it.
using System.Collections.Generic;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface ISelectVariableDescriptor
    {
        IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes, IVariableDescriptor initialValue);
    }
}
