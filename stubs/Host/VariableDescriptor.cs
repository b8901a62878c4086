// Stand-in for the IDE's descriptor of a project variable: its name, type and the references of the
// modules that use it; it stands for its variable in the built program.
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class VariableDescriptor : IVariableDescriptor, IRealVariable
    {
        private readonly List<BaseReferenceToVariableDescriptor> _references = new List<BaseReferenceToVariableDescriptor>();

        public VariableDescriptor(string name, VariableType type)
        {
            NameVariable = name;
            TypeVariable = type;
        }

        public string NameVariable { get; }

        public VariableType TypeVariable { get; }

        public bool IsEmpty => false;

        public Guid UniqueId { get; } = Guid.NewGuid();

        public Guid OwnerUniqueId => Guid.Empty;

        public bool IsUsedInProject => _references.Count > 0;

        public IRealVariable GetVariable(ProgramCode program) => this;

        public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor) => _references.Add(referenceToVariableDescriptor);

        public int RemoveExternalReference(object target) => _references.RemoveAll(reference => reference.EqualsTarget(target));

        public void RemoveAllVariableReferences(object target) => RemoveExternalReference(target);

        public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference) => _references.Remove(reference);

        public IEnumerable<BaseReferenceToVariableDescriptor> GetReferences() => _references.ToList();

        public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target) => _references.FirstOrDefault(reference => reference.EqualsTarget(target));

        public override string ToString() => NameVariable;
    }
}
