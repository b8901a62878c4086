// Stand-in for the IDE's empty variable: what a property bound to no variable holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    [Serializable]
    public sealed class UnsetVariable : IVariableDescriptor, IObjectReference
    {
        public static readonly UnsetVariable Instance = new UnsetVariable();

        private UnsetVariable()
        {
        }

        public string NameVariable => "(not set)";

        public Guid UniqueId => Guid.Empty;

        public VariableType TypeVariable => VariableType.Undefined;

        public bool IsEmpty => true;

        public Guid OwnerUniqueId => Guid.Empty;

        public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor)
        {
        }

        public int RemoveExternalReference(object target) => 0;

        public void RemoveAllVariableReferences(object target)
        {
        }

        public IEnumerable<BaseReferenceToVariableDescriptor> GetReferences() => Enumerable.Empty<BaseReferenceToVariableDescriptor>();

        public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target) => null;

        public IRealVariable GetVariable(ProgramCode program) => null;

        public bool IsUsedInProject => false;

        public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference)
        {
        }

        public override string ToString() => NameVariable;

        /// <summary>The one empty variable stays one after a binary load.</summary>
        public object GetRealObject(StreamingContext context) => Instance;
    }
}
