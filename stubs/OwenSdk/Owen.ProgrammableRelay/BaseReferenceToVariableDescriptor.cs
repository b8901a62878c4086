// Stand-in for the IDE SDK's reference from a document or module to a variable: where it is used
// (GetPath), what uses it, and how to drop it.
using System;

namespace Owen.ProgrammableRelay
{
    [Serializable]
    public abstract class BaseReferenceToVariableDescriptor
    {
        protected BaseReferenceToVariableDescriptor(ReferenceToDocumentType referenceType, ReferenceAction referenceAction)
        {
            ReferenceType = referenceType;
            ReferenceAction = referenceAction;
        }

        public ReferenceToDocumentType ReferenceType { get; }

        public ReferenceAction ReferenceAction { get; }

        public abstract string GetPath();

        public abstract bool EqualsTarget(object target);

        public abstract void ClearReference();
    }
}
