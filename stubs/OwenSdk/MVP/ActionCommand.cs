// Stand-in for the vendor library MVP's command that runs an action; Empty does nothing.
using System;

namespace MVP
{
    public class ActionCommand<T> : ICommand<T>
    {
        private readonly Action<T> _action;

        public ActionCommand(Action<T> action)
        {
            _action = action;
        }

        public static ActionCommand<T> Empty { get; } = new ActionCommand<T>(parameter => { });

        public void Execute(T parameter)
        {
            _action(parameter);
        }
    }
}
