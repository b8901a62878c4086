// Stand-in for the IDE SDK's result of a node container's data check: Success, or the message of what is wrong.
namespace Owen.ExternalInterfaces
{
    public class ValidationResult
    {
        public static readonly ValidationResult Success = new ValidationResult();

        public ValidationResult(string message = null)
            : this(message == null, message)
        {
        }

        public ValidationResult(bool isValid, string message)
        {
            IsValid = isValid;
            Message = message;
        }

        public bool IsValid { get; }

        public string Message { get; }

        /// <summary>The valid flag under the name 002's grid reads.</summary>
        public bool IsSuccessful => IsValid;
    }
}
