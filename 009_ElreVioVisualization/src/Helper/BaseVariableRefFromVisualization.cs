/*
 * Serializable abstract base for references to a variable descriptor, with a document type and
 * direction, that each subclass validates against a visualization facade.
 */
using Owen.ProgrammableRelay;

using System;

namespace ElreVio.Visualization.Helper;

[Serializable]
public abstract class BaseVariableRefFromVisualization : BaseReferenceToVariableDescriptor
{
    public abstract bool IsValid(IVisualizationFacade visualFacade);

    protected BaseVariableRefFromVisualization(ReferenceToDocumentType referenceType, ReferenceAction referenceDirection) :
        base(referenceType, referenceDirection)
    {
    }
}
