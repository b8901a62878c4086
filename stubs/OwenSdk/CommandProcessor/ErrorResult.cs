// Stand-in for the vendor library CommandProcessor: the answer of a command that failed, with its exception.
using System;

namespace CommandProcessor
{
    public sealed class ErrorResult : CommandResult
    {
        public ErrorResult(Exception exception)
        {
            Exception = exception ?? throw new ArgumentNullException(nameof(exception));
        }

        public Exception Exception { get; }
    }
}
