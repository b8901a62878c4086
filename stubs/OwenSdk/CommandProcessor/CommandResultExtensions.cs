// Stand-in for the vendor library CommandProcessor: the result of a command as its caller reads it (an error
// result throws its exception as a ContractException).
namespace CommandProcessor
{
    public static class CommandResultExtensions
    {
        public static CommandResult ThrowIfCommandExecutedWithException(this CommandResult result)
        {
            if (result is ErrorResult error)
            {
                throw new ContractException(error.Exception.Message, error.Exception);
            }
            return result;
        }

        public static T As<T>(this CommandResult result) where T : CommandResult => (T)result;
    }
}
