// Stand-in for the IDE SDK's validator chain: each link checks the requests equal to its own and hands
// the others to the next link; a request that no link takes is valid.
using System;

namespace Owen.ExternalInterfaces.Validators
{
    [Serializable]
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
            if (_request != null && _request.Equals(request))
            {
                return IsValidValue(newValue, owner, errorCallback);
            }
            return _next == null || _next.IsValid(newValue, owner, request, errorCallback);
        }

        protected abstract bool IsValidValue(object newValue, T owner, Action<string> errorCallback);
    }
}
