// Stand-in for the vendor library MVP: a view model whose properties have validators (by property name).
using System;
using System.Collections.Generic;
using Owen.ExternalInterfaces;

namespace MVP
{
    public abstract class BaseViewModelWithValidation : BaseViewModel
    {
        private readonly Dictionary<string, Func<object, ValidationResult>> _validators = new Dictionary<string, Func<object, ValidationResult>>();

        protected void AddValidator(string propertyName, Func<object, ValidationResult> validator)
        {
            _validators[propertyName] = validator;
        }

        /// <summary>The property's validator, or null when it has none.</summary>
        public Func<object, ValidationResult> GetValidator(string propertyName)
        {
            return _validators.TryGetValue(propertyName, out var validator) ? validator : null;
        }
    }
}
