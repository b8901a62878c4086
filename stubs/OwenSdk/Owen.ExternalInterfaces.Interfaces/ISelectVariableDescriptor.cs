// Stand-in for the IDE SDK's variable selection dialog; the host implements it.
using System.Collections.Generic;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface ISelectVariableDescriptor
    {
        /// <summary>Returns the chosen variable of one of the types, or null when the user cancels.</summary>
        IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes, IVariableDescriptor current);
    }
}
