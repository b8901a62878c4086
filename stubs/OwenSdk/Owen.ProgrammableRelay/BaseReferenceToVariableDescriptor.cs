// Stand-in for the IDE SDK's base of a reference from a project object to a variable: the variable keeps
// its references (IVariableStorage) and asks each for its path and its target.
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

        /// <summary>Unlinks the variable from the referring object.</summary>
        public abstract void ClearReference();

        /// <summary>Where the variable is used, as shown to the user.</summary>
        public abstract string GetPath();

        public abstract bool EqualsTarget(object target);
    }
}
