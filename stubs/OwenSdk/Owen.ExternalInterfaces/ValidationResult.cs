// Stand-in for the IDE SDK's result of a node container's data check.
namespace Owen.ExternalInterfaces
{
    public sealed class ValidationResult
    {
        public static readonly ValidationResult Success = new ValidationResult();

        private ValidationResult() : this(true, null)
        {
        }

        public ValidationResult(bool isValid, string message)
        {
            IsValid = isValid;
            Message = message;
        }

        public bool IsValid { get; }

        public string Message { get; }
    }
}
