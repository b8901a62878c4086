// Stand-in for the IDE SDK's holder of links to project variables under property names, which the host can read and replace.
using System.Collections.Generic;

namespace Owen.ProgrammableRelay
{
    public interface IVariableDescriptorContainer
    {
        void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor);

        IEnumerable<IVariableDescriptor> GetVariableDescriptors();
    }
}
