// Stand-in for the vendor library Owen.General: event arguments carrying a value, which a handler may cancel.
using System;

namespace Owen.General
{
    public class ActionEventArgs<T> : EventArgs
    {
        public ActionEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }

        public bool Canceled { get; set; }
    }
}
