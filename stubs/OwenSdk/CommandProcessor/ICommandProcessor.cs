// Stand-in for the vendor library CommandProcessor: handles a command and answers it (the host implements it).
namespace CommandProcessor
{
    public interface ICommandProcessor
    {
        CommandResult Handle(Command command);
    }
}
