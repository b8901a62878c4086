// Stand-in for the vendor library CommandProcessor: the answer of a command that succeeded with nothing to return.
namespace CommandProcessor
{
    public sealed class SuccessfulResult : CommandResult
    {
        public static SuccessfulResult Instance { get; } = new SuccessfulResult();

        private SuccessfulResult()
        {
        }
    }
}
