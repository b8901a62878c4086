/*
 * Common handshake used by every command: requests carry the shared toggle bit, a reply echoing
 * that bit flips it for the next request, and a reply is accepted only if it equals the sent
 * header.
 */
namespace ElreVio.OnlineDebugOpenHost.Commands
{
    public abstract class BaseDebugCommand
    {
        protected Header CreateHeader(byte commandNumber)
        {
            return new Header(commandNumber, ToggleBitManager.Current);
        }

        /// <summary>
        /// The shared bit flips only on a matching echo, so a rejected reply leaves the same toggle
        /// bit for the retry.
        /// </summary>
        protected static void HandleToggleBit(Header currentHeader, Header fromResponse)
        {
            if (currentHeader.VerifyToggleBit(fromResponse))
            {
                ToggleBitManager.Toggle();
            }
        }

        /// <summary>
        /// Uses Header's value equality, so both the command number and the toggle bit must match.
        /// </summary>
        protected static bool IsCommandAccepted(Header currentHeader, Header fromResponse)
        {
            return Equals(currentHeader, fromResponse);
        }
    }
}
