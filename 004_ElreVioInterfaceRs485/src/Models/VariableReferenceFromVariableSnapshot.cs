/*
 * Holds the arguments from which VariableReferenceFromVariable.FromSnapshot builds a reference:
 * the variable, the property holding the link, the owner device, the reference type and the
 * read/write direction. The owner is a Guid rather than a device object because, when the model is
 * rebuilt from a snapshot, the parent is not attached yet.
 */
using System;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.InterfaceRs485.Models
{
    public sealed class VariableReferenceFromVariableSnapshot
    {
        public IRs485VariableInfo VariableInfo { get; }
        /// <summary>
        /// One of the property names Rs485VariableModel uses as reference keys.
        /// </summary>
        public string PropertyName { get; }
        public Guid OwnerDevice { get; }
        public ReferenceToDocumentType ReferenceType { get; }
        public ReferenceAction ReferenceDirection { get; }

        public VariableReferenceFromVariableSnapshot(
            IRs485VariableInfo variableInfo, string propertyName, Guid ownerDevice,
            ReferenceToDocumentType referenceType, ReferenceAction referenceDirection)
        {
            VariableInfo = variableInfo;
            PropertyName = propertyName;
            OwnerDevice = ownerDevice;
            ReferenceType = referenceType;
            ReferenceDirection = referenceDirection;
        }
    }
}
