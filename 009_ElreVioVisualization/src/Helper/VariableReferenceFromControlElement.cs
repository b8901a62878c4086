/*
 * Ties one named property of a control element on a screen drawing to a variable. The live element
 * is kept only in memory, while the element id, drawing id, title and property name are
 * serialized. Equality, hashing and IsValid rest on those ids and the name, whereas
 * ClearReference, GetPath and CopyTo go through the live element.
 */
using Nevron.Diagram.WinForm;
using System;
using System.Linq;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Presenters;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Helper
{
    [Serializable]
    internal sealed class VariableReferenceFromControlElement : BaseVariableRefFromVisualization, ICopyVariableReferenceTo
    {
        private readonly Guid _elementUniqueId;

        private readonly Guid _documentId;

        private readonly string _titleElement;

        private readonly string _propertyName;

        /// <summary>
        /// Not serialized, so after deserialization this is null and only the stored ids and
        /// strings remain.
        /// </summary>
        [NonSerialized]
        private readonly ControlElement _element;
        public VariableReferenceFromControlElement(ControlElement element, string propertyName, 
            ReferenceToDocumentType referenceType, ReferenceAction referenceDirection)
            : base(referenceType, referenceDirection)
        {
            _elementUniqueId = element.UniqueId;
            _documentId = element.Drawing.UniqueId;
            _element = element;
            _titleElement = element.Title;
            _propertyName = propertyName;
        }

        
        public override bool  Equals(object? obj)
        {
            return obj switch
            {
                VariableReferenceFromControlElement reference => Equals(reference),
                _ => false
            };
        }

        /// <summary>
        /// Equal when element id, drawing id and property name all match, and the title is ignored;
        /// a null other gives false because a Guid never equals a boxed null.
        /// </summary>
        private bool Equals(VariableReferenceFromControlElement? other)
        {
            return _elementUniqueId.Equals(other?._elementUniqueId) && 
                   _documentId.Equals(other?._documentId) && 
                   string.Equals(_propertyName, other?._propertyName);
        }

        public override int GetHashCode()
        {
            // Combines the same three values Equals compares, multiplying by 397 between steps; a
            // null property name contributes 0.
            return ((_elementUniqueId.GetHashCode() * 397) ^ _documentId.GetHashCode()) * 397 ^
                   (_propertyName?.GetHashCode() ?? 0);
        }

        public static bool operator ==(VariableReferenceFromControlElement? left, VariableReferenceFromControlElement? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(VariableReferenceFromControlElement? left, VariableReferenceFromControlElement? right)
        {
            return !Equals(left, right);
        }

        public override void ClearReference()
        {
            var nDrawingDocument = _element.Drawing;
            var bpe = _element.GetProperty(_propertyName);
            // The drawing is flagged as modified only when SetValue reports success.
            if (bpe.SetValue(bpe.DefaultValue,true))
            {
                nDrawingDocument.IsModified = true;
            }
        }

        public override string GetPath()
        {
            // The screen title is read live, but the element title is the one captured in the
            // constructor; the cast throws if the drawing is not a ScreenDrawingDocument.
            var name = ((ScreenDrawingDocument)_element.Drawing).ScreenDevice.Title;
            return Properties.Resources.String82 + " \"" + name + "\" -> " + Properties.Resources.String84 + " \"" + _titleElement + "\"";

        }

        public override bool EqualsTarget(object target)
        {
            // Matches on element id only, so any property of that element counts as a hit.
            return target switch
            {
                ControlElement element => _elementUniqueId == element.UniqueId,
                _ => false
            };
        }

        public void CopyTo(IVariableDescriptor variableDescriptor)
        {
            var variableDescriptorContainer=_element as IVariableDescriptorContainer;
            if (variableDescriptorContainer == null) throw new InvalidOperationException();

            variableDescriptorContainer.SetVariableDescriptor(_propertyName, variableDescriptor);
        }

        public override bool IsValid(IVisualizationFacade visualFacade)
        {
            // Finds the drawing among the screen view models in the facade tree; a missing
            // drawing, or one that is not an IScreenDocument, makes the reference invalid,
            // otherwise the element must still be on it.
            var documentFromFacade = visualFacade.GetTreeNodeDescriptions().OfType<ScreenViewModel>().Select(item=>item.GetDocument()).
                FirstOrDefault(item => item.UniqueId == _documentId) as IScreenDocument;
            return documentFromFacade?.GetControlElements().Any(item => item.UniqueId == _elementUniqueId) ?? false;
        }
    }
}
