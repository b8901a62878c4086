// Stand-in for the vendor library CommandProcessor: the base of every answer of a command processor.
namespace CommandProcessor
{
    public abstract class CommandResult
    {
    }
}
