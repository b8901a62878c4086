// Stand-in for the IDE SDK's object whose state can be taken and given back (undo of its edits).
using System.Collections.Generic;

namespace Owen.ExternalInterfaces
{
    public interface IMementoOriginator
    {
        void GetState(Stack<object> stack);

        void SetState(Stack<object> stack);

        StateMemento CreateStateMemento();

        void SetStateMemento(StateMemento memento);
    }
}
