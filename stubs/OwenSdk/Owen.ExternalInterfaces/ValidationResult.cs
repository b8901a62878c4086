// Stand-in for the IDE SDK's result of a node container's data check.
namespace Owen.ExternalInterfaces
{
    public sealed class ValidationResult
    {
        public static readonly ValidationResult Success = new ValidationResult();

        public ValidationResult() : this(true, null)
        {
        }

        public ValidationResult(bool isSuccessful, string message)
        {
            IsSuccessful = isSuccessful;
            Message = message;
        }

        public bool IsSuccessful { get; }

        public string Message { get; }
    }
}
