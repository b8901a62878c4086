// Stand-in for the IDE SDK's store of a variable's references (who uses the variable); the IDE's variables implement it.
using System;
using System.Collections.Generic;

namespace Owen.ProgrammableRelay
{
    public interface IVariableStorage
    {
        Guid UniqueId { get; }

        Guid OwnerUniqueId { get; }

        bool IsUsedInProject { get; }

        void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor);

        int RemoveExternalReference(object target);

        void RemoveAllVariableReferences(object target);

        void RemoveVariableReference(BaseReferenceToVariableDescriptor reference);

        IEnumerable<BaseReferenceToVariableDescriptor> GetReferences();

        BaseReferenceToVariableDescriptor FindReferenceByTarget(object target);
    }
}
