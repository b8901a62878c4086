/*
 * Null-object variable, shared through Instance, that stands for no variable: it reports a
 * localized name and IsEmpty true, and accepts reference bookkeeping calls without storing
 * anything. GetReferences yields nothing and RemoveExternalReference reports 0 removed, while
 * GetVariable and FindReferenceByTarget throw NotImplementedException, so callers must check
 * IsEmpty before resolving it.
 */
using Owen.ExternalInterfaces.Properties;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay;
using System;
using System.Collections.Generic;
namespace ElreVio.ContainersVer2Module.DomainLayer.Entities
{
    public sealed class EmptyVariable : IVariableDescriptor, IVariableStorage
    {
        public static IVariableDescriptor Instance { get; private set; } = new EmptyVariable();

        public string NameVariable { get; } = Resources.EmptyVariable;

        /// <summary>
        /// The type is the raw value -1 cast to VariableType.
        /// </summary>
        public VariableType TypeVariable { get; } = (VariableType)(-1);

        public bool IsEmpty { get; } = true;

        private EmptyVariable()
        {

        }

        public IRealVariable GetVariable(ProgramCode program)
        {
            throw new NotImplementedException();
        }

        #region Implementation of IVariableStorage

        /// <summary>
        /// These are never assigned, so they keep Guid.Empty and false.
        /// </summary>
        public Guid UniqueId { get; }
        public Guid OwnerUniqueId { get; }
        public bool IsUsedInProject { get; }

        public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor)
        {
        }

        public int RemoveExternalReference(object target)
        {
            return 0;
        }

        public void RemoveAllVariableReferences(object target)
        {
        }

        public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference)
        {
        }

        public IEnumerable<BaseReferenceToVariableDescriptor> GetReferences()
        {
            yield break;
        }


        public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target)
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Shows the localized empty-variable name wherever the object is rendered as text.
        /// </summary>
        public override string ToString()
        {
            return NameVariable;
        }
    }
}
