// Stand-in for the IDE SDK's result of a node container's data check: Success, or the message of what is wrong.
namespace Owen.ExternalInterfaces
{
    public class ValidationResult
    {
        public static readonly ValidationResult Success = new ValidationResult();

        public ValidationResult(string message = null)
        {
            Message = message;
        }

        public string Message { get; }

        public ValidationResult(bool isSuccessful, string message)
            : this(isSuccessful ? null : message)
        {
        }

        public bool IsSuccessful => Message == null;
    }
}
