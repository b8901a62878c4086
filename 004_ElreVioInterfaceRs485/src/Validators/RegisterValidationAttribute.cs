/*
 * Validates a register address entered for an RS-485 variable. The attribute takes the validator
 * chain from the validation context's services, asks it for the variable validator and passes it
 * the value, the variable's model and a request marked AddressRegister. The validator reports a
 * failure message through a callback, and that message becomes the error text.
 */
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
    internal sealed class RegisterValidationAttribute : ValidationAttribute
    {

        /// <summary>
        /// Выполняет проверку корректности значения свойства.
        /// </summary>
        /// <param name="value">Проверяемое значение.</param>
        /// <param name="validationContext">Контекст проверки.</param>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Only VariableViewModel instances are accepted; any other object, or null, throws
            // instead of producing a validation failure.
            var variable = (validationContext.ObjectInstance as VariableViewModel) ?? throw new InvalidOperationException();
            var validatorChain = (IValidatorChain)validationContext.GetService(typeof(IValidatorChain)) ??
                                 throw new InvalidOperationException();

            // Unboxing cast: the value must be a boxed uint, or an InvalidCastException is thrown.
            var valueToValidate = (uint)value;
            var validator = validatorChain.GetVariableValidator() ?? throw new InvalidOperationException();
            const Rs485ValidatingParameter validatingParameter = Rs485ValidatingParameter.AddressRegister;

            // The error stays null unless the validator calls the callback, so a failed check with
            // no message gives a result with null text.
            string? error = null;

            var isValid = validator.IsValid(valueToValidate, variable.Model,
                new Rs485Request(validatingParameter),
                message => error = message);

            return isValid ? ValidationResult.Success : new ValidationResult(error);
        }
    }
}
