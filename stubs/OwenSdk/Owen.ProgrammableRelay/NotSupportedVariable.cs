// Stand-in for the IDE SDK's variable put where a pasted variable could not be added.
using System;
using Owen.General.Interfaces;

namespace Owen.ProgrammableRelay
{
    public sealed class NotSupportedVariable : IVariableDescriptor
    {
        public static readonly NotSupportedVariable Instance = new NotSupportedVariable();

        private NotSupportedVariable()
        {
        }

        public string NameVariable => string.Empty;

        public Guid UniqueId => Guid.Empty;

        public VariableType TypeVariable => VariableType.Unknown;

        public bool IsEmpty => true;

        public Guid OwnerUniqueId => Guid.Empty;

        public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor)
        {
        }

        public int RemoveExternalReference(object target) => 0;

        public void RemoveAllVariableReferences(object target)
        {
        }

        public System.Collections.Generic.IEnumerable<BaseReferenceToVariableDescriptor> GetReferences() => new BaseReferenceToVariableDescriptor[0];

        public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target) => null;

        public IRealVariable GetVariable(ProgramCode program) => null;

        public bool IsUsedInProject => false;

        public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference)
        {
        }
    }
}
