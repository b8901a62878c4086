using System;

namespace ElreVio.OnlineDebugOpenHost
{
    /// <summary>
    /// A reply too short for its command; it ends the attempts.
    /// </summary>
    public sealed class InvalidResponseException : Exception
    {
        public InvalidResponseException()
        {
        }

        public InvalidResponseException(string message) : base(message)
        {
        }
    }
}
