// Stand-in for the IDE SDK's arguments of a parameter value change, which a handler may cancel.
using System;

namespace Owen.ExternalInterfaces
{
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }

        public bool Canceled { get; set; }
    }
}
