// Stand-in for the vendor library CommandProcessor: the base of every event published on an event aggregator.
namespace CommandProcessor
{
    public abstract class Event
    {
    }
}
