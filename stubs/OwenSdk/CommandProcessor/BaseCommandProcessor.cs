// Stand-in for the vendor library CommandProcessor: a processor in a chain that hands on what it does not handle.
using System;

namespace CommandProcessor
{
    public abstract class BaseCommandProcessor : ICommandProcessor
    {
        private readonly ICommandProcessor _next;

        protected BaseCommandProcessor(ICommandProcessor next)
        {
            _next = next;
        }

        public CommandResult Handle(Command command)
        {
            try
            {
                return HandleCommand(command);
            }
            catch (UnhandledCommandException) when (_next != null)
            {
                return _next.Handle(command);
            }
        }

        /// <summary>Handles the command, or throws UnhandledCommandException.</summary>
        protected abstract CommandResult HandleCommand(Command command);
    }
}
