using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    /// <summary>
    /// Reports the keys pressed and released anywhere (a low-level keyboard hook of the system), so the
    /// simulated device buttons answer their keys whichever control has the focus.
    /// </summary>
    public sealed class KeyboardHook : IDisposable
    {
        private const int WhKeyboardLl = 13;
        private const int WmKeyDown = 0x100, WmKeyUp = 0x101, WmSysKeyDown = 0x104, WmSysKeyUp = 0x105;
        private readonly HookProc _proc;
        private IntPtr _hook;

        public KeyboardHook()
        {
            _proc = OnHook;
            using (var module = Process.GetCurrentProcess().MainModule)
                _hook = SetWindowsHookEx(WhKeyboardLl, _proc, GetModuleHandle(module.ModuleName), 0);
        }

        public event EventHandler<HookEventArgs> KeyDown;

        public event EventHandler<HookEventArgs> KeyUp;

        public void Dispose()
        {
            if (_hook != IntPtr.Zero)
                UnhookWindowsHookEx(_hook);
            _hook = IntPtr.Zero;
        }

        private IntPtr OnHook(int code, IntPtr message, IntPtr data)
        {
            if (code >= 0)
            {
                var keyCode = (uint)Marshal.ReadInt32(data);
                var m = message.ToInt32();
                if (m == WmKeyDown || m == WmSysKeyDown)
                    KeyDown?.Invoke(this, new HookEventArgs(keyCode));
                else if (m == WmKeyUp || m == WmSysKeyUp)
                    KeyUp?.Invoke(this, new HookEventArgs(keyCode));
            }

            return CallNextHookEx(_hook, code, message, data);
        }

        private delegate IntPtr HookProc(int code, IntPtr message, IntPtr data);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int hookId, HookProc proc, IntPtr module, uint threadId);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnhookWindowsHookEx(IntPtr hook);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr message, IntPtr data);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetModuleHandle(string moduleName);
    }
}
