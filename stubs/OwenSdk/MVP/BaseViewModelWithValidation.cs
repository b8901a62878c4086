// Stand-in for the vendor library MVP: a view model that checks a value with the validator added for
// its property and keeps the errors by property (IDataErrorInfo, read by an ErrorProvider).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Owen.ExternalInterfaces;

namespace MVP
{
    public abstract class BaseViewModelWithValidation : BaseViewModel, IDataErrorInfo
    {
        private readonly Dictionary<string, Func<object, ValidationResult>> _validators = new Dictionary<string, Func<object, ValidationResult>>();
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();

        public string this[string columnName] => _errors.TryGetValue(columnName, out var error) ? error : null;

        [Browsable(false)]
        public string Error => string.Join(Environment.NewLine, _errors.Values.ToArray());

        protected void AddValidator(string propertyName, Func<object, ValidationResult> validator)
        {
            _validators[propertyName] = validator;
        }

        /// <summary>Checks the value with the property's validator; a failure is kept as the property's error.</summary>
        protected bool Validate(object value, string propertyName)
        {
            if (!_validators.TryGetValue(propertyName, out var validator))
            {
                return true;
            }
            var result = validator(value);
            if (result.IsValid)
            {
                RemoveError(propertyName);
            }
            else
            {
                SetError(propertyName, result.Message);
            }
            return result.IsValid;
        }

        protected void SetError(string propertyName, string error)
        {
            _errors[propertyName] = error;
        }

        protected void RemoveError(string propertyName)
        {
            _errors.Remove(propertyName);
        }

        protected void ClearErrors()
        {
            _errors.Clear();
        }

        /// <summary>Checks the value with the property's validator; a failure is kept and thrown (the value is not taken).</summary>
        protected ValidationResult ValidateWithResult(object value, string propertyName)
        {
            if (!Validate(value, propertyName))
            {
                throw new ArgumentException(this[propertyName]);
            }
            return ValidationResult.Success;
        }

        /// <summary>The property's validator, or null when it has none.</summary>
        public Func<object, ValidationResult> GetValidator(string propertyName)
        {
            return _validators.TryGetValue(propertyName, out var validator) ? validator : null;
        }
    }
}
