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

        /// <summary>The document (program) the variable belongs to.</summary>
        Guid OwnerUniqueId { get; }

        /// <summary>The variable as the compiled program holds it (its simulated value).</summary>
        Owen.General.Interfaces.IRealVariable GetVariable(ProgramCode program);

        /// <summary>Drops every reference of the target to this variable.</summary>
        void RemoveAllVariableReferences(object target);
    }
}
