// Stand-in for the IDE SDK's source of the project's variables; stubs/Host implements it.
using System;
using System.Collections.Generic;

namespace Owen.ProgrammableRelay
{
    public interface IVariableSource
    {
        IVariableDescriptor GetVariableDescriptor(Guid uniqueId);

        IEnumerable<IVariableDescriptor> GetVariableDescriptors();
    }
}
