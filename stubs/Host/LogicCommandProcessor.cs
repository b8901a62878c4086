// Stand-in for the IDE's logic context as a graphic visualization module's editors reach it: the commands it
// does not answer go to the host's command processor.
using CommandProcessor;

namespace Host
{
    public sealed class LogicCommandProcessor : BaseCommandProcessor
    {
        private readonly ICommandProcessor _host;

        public LogicCommandProcessor(ICommandProcessor host) : base(null)
        {
            _host = host;
        }

        protected override CommandResult HandleCommand(Command command) => _host.Handle(command) ?? throw new UnhandledCommandException(command);
    }
}
