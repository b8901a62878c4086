// Stand-in for the vendor library CommandProcessor: the base of every command sent to a command processor.
namespace CommandProcessor
{
    public abstract class Command
    {
    }
}
