// Stand-in for a serial line: a pseudo-terminal pair from the C library. The program under test opens
// SlavePath as its SerialPort; a device stand-in reads and writes the master side.
using System;
using System.Runtime.InteropServices;

namespace Devices
{
    public sealed class PseudoTerminal : IDisposable
    {
        private const int ReadWrite = 2, NoControllingTerminal = 0x100;

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] private static extern int close(int fd);

        private int _master;

        public string SlavePath { get; }

        public PseudoTerminal()
        {
            _master = posix_openpt(ReadWrite | NoControllingTerminal);
            if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0)
            {
                throw new InvalidOperationException("No pseudo-terminal: errno " + Marshal.GetLastWin32Error());
            }
            SlavePath = Marshal.PtrToStringAnsi(ptsname(_master));
        }

        /// <summary>Blocks until the program sends a byte; -1 once the terminal is closed.</summary>
        public int ReadByte()
        {
            var buffer = new byte[1];
            return _master >= 0 && (long) read(_master, buffer, (IntPtr) 1) == 1 ? buffer[0] : -1;
        }

        public void Write(byte[] data)
        {
            write(_master, data, (IntPtr) data.Length);
        }

        public void Dispose()
        {
            if (_master >= 0)
            {
                close(_master);
                _master = -1;
            }
        }
    }
}
