/*
 * Ties one named property of a screen transition to a variable, serializing the transition id and
 * property name while keeping the live transition only in memory. Equality, hashing and IsValid
 * use the id and name, the latter by searching the transitions of every screen view model in the
 * facade, while ClearReference, GetPath and CopyTo work on the live transition.
 */
using System;
using System.Linq;
using System.Reflection;
using ElreVio.Visualization.Presenters;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Helper
{
    [Serializable]
    internal sealed class VariableReferenceFromTransition : BaseVariableRefFromVisualization, ICopyVariableReferenceTo
    {
        private readonly Guid _transitionId;
        [NonSerialized]
        private readonly TransitionToScreen _transition;
        private readonly string _propertyName;

        public VariableReferenceFromTransition(TransitionToScreen transition,string propertyName,ReferenceToDocumentType referenceType,ReferenceAction referenceDirection)
            :base(referenceType,referenceDirection)
        {
            _transitionId = transition.UniqueId;
            _transition = transition;
            _propertyName = propertyName;
        }

        public override void ClearReference()
        {
            // Looks the property up by name through reflection; a missing public property, or a
            // value that is not a BasePropertyElement, leaves everything unchanged.
            var propertyInfo = _transition.GetType().GetProperty(_propertyName);
            if(propertyInfo == null) return;
            var basePropertyElement=propertyInfo.GetValue(_transition,null) as BasePropertyElement;
            basePropertyElement?.SetValue(basePropertyElement.DefaultValue,true);
        }

        public override string GetPath()
        {
            // The transition's owning list belongs to a screen shape whose screen title heads the
            // path, and the transition itself is rendered through its ToString.
            var nScreenBaseShape = (ScreenBaseShape)_transition.ParentListTransitions.Owner;

            return Properties.Resources.String82 + " \"" + nScreenBaseShape.ScreenProperty.Screen.Title + "\" -> " + Properties.Resources.TransitionToScreen + " \"" + _transition + "\"";
        }

        public override bool EqualsTarget(object target)
        {
            return target switch
            {
                TransitionToScreen transition => _transitionId == transition.UniqueId,
                _ => false
            };
        }

        public void CopyTo(IVariableDescriptor variableDescriptor)
        {
            var variableDescriptorContainer = _transition;
            // _transition is null after deserialization, which raises InvalidOperationException; a
            // transition that does not implement IVariableDescriptorContainer fails the cast
            // instead.
            _ = variableDescriptorContainer ?? throw new InvalidOperationException();
            ((IVariableDescriptorContainer)variableDescriptorContainer).SetVariableDescriptor(_propertyName, variableDescriptor);
        }
        

        public override bool Equals(object? obj)
        {
            return obj switch
            {
                VariableReferenceFromTransition reference => Equals(reference._transitionId,_transitionId) && string.Equals(reference._propertyName, _propertyName),
                _ => false
            };
        }


        public override int GetHashCode()
        {
            // Hashes the same two values Equals compares; a null property name contributes 0.
            return _transitionId.GetHashCode()*397 ^ (_propertyName?.GetHashCode() ?? 0);
        }

        public static bool operator ==(VariableReferenceFromTransition? left, VariableReferenceFromTransition? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(VariableReferenceFromTransition? left, VariableReferenceFromTransition? right)
        {
            return !Equals(left, right);
        }

        public override bool IsValid(IVisualizationFacade visualFacade)
        {
            return FindTransition(visualFacade) != null;
        }

        private TransitionToScreen? FindTransition(IVisualizationFacade visualFacade)
        {
            // Flattens the transitions of every screen view model and returns the first with the
            // stored id, or null when none has it.
            return visualFacade.GetTreeNodeDescriptions().OfType<ScreenViewModel>().SelectMany(item => item.GetScreenTransitions()).
                FirstOrDefault(item => item.UniqueId == _transitionId);

        }
    }
}
