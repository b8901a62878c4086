// Stand-in for the IDE SDK's result of a check: success, or failure with its message.
namespace Owen.ExternalInterfaces.Interfaces
{
    public sealed class ValidationResult
    {
        public static readonly ValidationResult Success = new ValidationResult(true, null);

        public ValidationResult(bool isSuccessful, string message)
        {
            IsSuccessful = isSuccessful;
            Message = message;
        }

        public ValidationResult(string message) : this(false, message)
        {
        }

        public bool IsSuccessful { get; }

        public string Message { get; }
    }
}
