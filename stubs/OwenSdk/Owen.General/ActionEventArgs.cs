// Stand-in for the vendor library Owen.General's arguments of a coming change, which a handler may cancel.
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
