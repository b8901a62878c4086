// Stand-in for the vendor library MVP: a view model whose properties are checked by their data
// annotation attributes, with the given service provider in the validation context; the errors are
// kept by property (IDataErrorInfo).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MVP
{
    public abstract class BaseViewModelWithDataAnnotation : BaseViewModel, IDataErrorInfo
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();

        protected BaseViewModelWithDataAnnotation(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public string this[string columnName] => _errors.TryGetValue(columnName, out var error) ? error : null;

        [Browsable(false)]
        public string Error => string.Join(Environment.NewLine, _errors.Values.ToArray());

        protected bool Validate(object value, string propertyName)
        {
            var results = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            var context = new ValidationContext(this, _serviceProvider, null) { MemberName = propertyName };
            if (Validator.TryValidateProperty(value, context, results))
            {
                _errors.Remove(propertyName);
                return true;
            }
            _errors[propertyName] = results.First().ErrorMessage;
            return false;
        }
    }
}
