// Stand-in for the IDE SDK's memento of an object's state: the values it pushed.
using System.Collections.Generic;

namespace Owen.ExternalInterfaces
{
    public class StateMemento
    {
        public Stack<object> Values { get; } = new Stack<object>();
    }
}
