/*
 * Process-wide toggle bit shared by all commands, kept as the low bit of a counter. Each increment
 * flips it, and overflow from int.MaxValue, which is odd, to int.MinValue, which is even, still
 * flips it.
 */
using System.Threading;

namespace ElreVio.OnlineDebugOpenHost
{
    public static class ToggleBitManager
    {
        private static int _current;

        public static bool Current => (Thread.VolatileRead(ref _current) & 0x01) != 0;

        public static void Toggle()
        {
            Interlocked.Increment(ref _current);
        }
    }
}
