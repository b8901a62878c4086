// Stand-in for the IDE SDK's model that holds variables under property names.
using System.Collections.Generic;

namespace Owen.ProgrammableRelay
{
    public interface IVariableDescriptorContainer
    {
        void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor);

        IEnumerable<IVariableDescriptor> GetVariableDescriptors();
    }
}
