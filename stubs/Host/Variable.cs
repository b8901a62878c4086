// Stand-in for a variable of the IDE's project: its name, type and the references of the modules that
// use it; the code generator places it at its address.
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class Variable : IVariableDescriptor, IRealVariable
    {
        private readonly List<BaseReferenceToVariableDescriptor> _references = new List<BaseReferenceToVariableDescriptor>();

        public Variable(string name, VariableType type, int address)
        {
            NameVariable = name;
            TypeVariable = type;
            Address = address;
        }

        public string NameVariable { get; }

        public VariableType TypeVariable { get; }

        public int Address { get; }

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
