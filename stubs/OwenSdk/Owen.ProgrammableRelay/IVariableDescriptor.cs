// Stand-in for the IDE SDK's descriptor of a project variable, which keeps the references to it; the IDE implements it.
using System;
using System.Collections.Generic;

namespace Owen.ProgrammableRelay
{
    public interface IVariableDescriptor
    {
        string NameVariable { get; }

        Guid UniqueId { get; }

        VariableType TypeVariable { get; }

        bool IsEmpty { get; }

        void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor);

        int RemoveExternalReference(object target);

        IEnumerable<BaseReferenceToVariableDescriptor> GetReferences();

        BaseReferenceToVariableDescriptor FindReferenceByTarget(object target);
    }
}
