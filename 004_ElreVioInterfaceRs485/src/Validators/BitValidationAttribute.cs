using ElreVio.InterfaceRs485.Presenters;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Validators;
using System;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace ElreVio.InterfaceRs485.Validators
{
    /// <summary>
    /// Атрибут проверяющий значение свойства на корректность.
    /// </summary>
    internal sealed class BitValidationAttribute : ValidationAttribute
    {
        public BitValidationAttribute()
        {
        }

        /// <summary>
        /// Выполняет проверку корректности значения свойства.
        /// </summary>
        /// <param name="value">Проверяемое значение.</param>
        /// <param name="validationContext">Контекст проверки.</param>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Both the chain and the view model must be supplied through the validation context. A
            // missing one throws instead of passing the value, so the check never succeeds
            // silently.
            var validatorChain = (IValidatorChain)validationContext.GetService(typeof(IValidatorChain)) ??
                                 throw new InvalidOperationException();

            var variable = (validationContext.ObjectInstance as VariableViewModel) ?? throw new InvalidOperationException();

            // Unboxing expects the property to be a uint. Any other boxed type, or null, throws
            // InvalidCastException.
            var valueToValidate = (uint)value;
            var validator = validatorChain.GetVariableValidator() ?? throw new InvalidOperationException();
            // This selects the bit number rule. The register attribute shares the same flow but
            // uses AddressRegister.
            const Rs485ValidatingParameter validatingParameter = Rs485ValidatingParameter.BitInRegister;

            string? error = null;

            // The validator reports its reason through the callback. On success, error stays null
            // and is ignored.
            var isValid = validator.IsValid(valueToValidate, variable.Model,
                new Rs485Request(validatingParameter),
                message => error = message);

            return isValid ? ValidationResult.Success : new ValidationResult(error);
        }
    }
}
