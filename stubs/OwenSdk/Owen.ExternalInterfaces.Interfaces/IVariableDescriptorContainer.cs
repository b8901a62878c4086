// Stand-in for the IDE SDK's holder of links to project variables, which the host can read and replace.
using System.Collections.Generic;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IVariableDescriptorContainer
    {
        IEnumerable<IVariableDescriptor> GetVariableDescriptors();

        void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor);
    }
}
