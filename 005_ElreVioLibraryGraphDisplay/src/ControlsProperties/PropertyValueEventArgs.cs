using System;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties
{
    /// <summary>
    /// The value a property had before a change and the one it holds after.
    /// </summary>
    public class PropertyValueEventArgs : EventArgs
    {
        public PropertyValueEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }
}
