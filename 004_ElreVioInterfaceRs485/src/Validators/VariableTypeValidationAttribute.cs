/*
 * Decides whether a variable may take the requested type by asking the variable collection
 * controller, which comes from the validation context's services. When the change is refused, the
 * ShouldRemoveAllReferences message is returned.
 */
using ElreVio.InterfaceRs485.Presenters;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Properties;
using Owen.ProgrammableRelay;
using System;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace ElreVio.InterfaceRs485.Validators
{
    public sealed class VariableTypeValidationAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var variableCollectionController =
                (IVariableCollectionController?)validationContext.GetService(typeof(IVariableCollectionController)) ??
                throw new InvalidOperationException();

            var variable = (validationContext.ObjectInstance as VariableViewModel) ?? throw new InvalidOperationException();

            // A variable whose id is Guid.Empty is rejected without asking the controller. The
            // value must be a boxed VariableType, or the cast throws.
            if (Equals(variable.Model.VariableId, Guid.Empty) ||
                !variableCollectionController.CanChangeTypeVariable(variable.Model.VariableId, (VariableType)value))
            {
                return new ValidationResult(Resources.ShouldRemoveAllReferences);
            }

            return ValidationResult.Success;
        }
    }
}
