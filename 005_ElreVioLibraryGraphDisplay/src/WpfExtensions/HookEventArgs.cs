/*
 * Carries a key converted from a virtual-key code to a WPF Key, plus Alt, Control and Shift flags
 * read from the Windows Forms modifier state when the args are constructed.
 */
using System;
using System.Windows.Input;
using System.Windows.Forms;



namespace ElreVio.LibraryGraphDisplay.WpfExtensions {

   
    public class HookEventArgs : EventArgs {
        public Key Key { get; }
        public bool Alt { get; }
        public bool Control { get; }
        public bool Shift { get; }

        public HookEventArgs(uint keyCode) {
            Key = KeyInterop.KeyFromVirtualKey((int)keyCode);
            Alt = (System.Windows.Forms.Control.ModifierKeys & Keys.Alt) != 0;
            Control = (System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0;
            Shift = (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0;
        }
    }

   
}
