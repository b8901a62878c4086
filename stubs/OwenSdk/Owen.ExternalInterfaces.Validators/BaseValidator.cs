// Stand-in for the IDE SDK's validator chain: each validator checks the values of the request it answers,
// then hands the request to the next one; a value is valid when no validator of the chain rejects it.
using System;
using System.Globalization;

namespace Owen.ExternalInterfaces.Validators
{
    public abstract class BaseValidator<T>
    {
        private readonly BaseValidator<T> _next;
        protected IValidationRequest _request;

        protected BaseValidator(BaseValidator<T> next)
        {
            _next = next;
        }

        public bool IsValid(object newValue, T owner, IValidationRequest request, Action<string> errorCallback)
        {
            if (_request != null && _request.Equals(request) && !IsValidValue(newValue, owner, errorCallback))
            {
                return false;
            }
            return _next == null || _next.IsValid(newValue, owner, request, errorCallback);
        }

        protected abstract bool IsValidValue(object newValue, T owner, Action<string> errorCallback);

        /// <summary>True when the value is a whole number from min to max; else reports what is allowed.</summary>
        protected static bool IsInRange(object newValue, uint min, uint max, string what, Action<string> errorCallback)
        {
            if (uint.TryParse(Convert.ToString(newValue, CultureInfo.CurrentCulture), NumberStyles.None, CultureInfo.CurrentCulture, out var value)
                && value >= min && value <= max)
            {
                return true;
            }
            errorCallback?.Invoke($"{what} must be a whole number from {min} to {max}.");
            return false;
        }
    }
}
