/*
 * Creates a read reference from a transition to a variable for the given property name, using the
 * loop document as the reference type; a null transition throws.
 */
using System;
using ElreVio.Visualization.Helper;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Factories
{
    public sealed class TransitionVariableReferenceFactory
    {
        internal BaseReferenceToVariableDescriptor Create(TransitionToScreen transition, string propertyName)
        {
            if (transition == null)
                throw new ArgumentNullException(nameof(transition));
            
            return new VariableReferenceFromTransition(transition, propertyName, 
                ReferenceToDocumentType.Loop, ReferenceAction.Read);
        }
    }
}
