// Stand-in for the IDE's descriptor of a project variable: a program variable of its own, or the
// variable of an RS-485 device (name and type read from it); it keeps the references to it and stands
// for its variable in the built program.
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    [Serializable]
    public sealed class VariableDescriptor : IVariableDescriptor, IVariableStorage, IRealVariable
    {
        private readonly string _name;
        private readonly VariableType _type;
        private readonly List<BaseReferenceToVariableDescriptor> _references = new List<BaseReferenceToVariableDescriptor>();

        public VariableDescriptor(string name, VariableType type)
        {
            _name = name;
            _type = type;
            UniqueId = Guid.NewGuid();
        }

        public VariableDescriptor(IRs485VariableInfo variable)
        {
            Variable = variable;
            UniqueId = variable.VariableId;
        }

        /// <summary>The device variable described, null for a program variable.</summary>
        public IRs485VariableInfo Variable { get; }

        public string NameVariable => Variable?.Name ?? _name;

        public Guid UniqueId { get; }

        public VariableType TypeVariable => Variable?.Type ?? _type;

        public bool IsEmpty => false;

        /// <summary>The project's program (the host's one logic document).</summary>
        public Guid OwnerUniqueId => ProjectVariables.ProgramUniqueId;

        public bool IsUsedInProject => _references.Count > 0;

        public IRealVariable GetVariable(ProgramCode program) => this;

        /// <summary>
        /// An equal reference is kept once: a loaded part adds its references again, and the one added last holds
        /// the live target (a reference read from the project file may not).
        /// </summary>
        public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor)
        {
            _references.Remove(referenceToVariableDescriptor);
            _references.Add(referenceToVariableDescriptor);
        }

        public int RemoveExternalReference(object target) => _references.RemoveAll(reference => reference.EqualsTarget(target));

        public void RemoveAllVariableReferences(object target) => RemoveExternalReference(target);

        public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference) => _references.Remove(reference);

        public IEnumerable<BaseReferenceToVariableDescriptor> GetReferences() => _references.ToList();

        public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target) => _references.FirstOrDefault(reference => reference.EqualsTarget(target));

        public override string ToString() => NameVariable;

        /// <summary>The variable's value in the simulation (little-endian bytes).</summary>
        public byte[] ValueSimulator { get; set; } = new byte[4];

    }
}
