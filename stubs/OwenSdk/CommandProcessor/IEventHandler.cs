// Stand-in for the vendor library CommandProcessor: a handler of the events published on an event aggregator.
namespace CommandProcessor
{
    public interface IEventHandler
    {
        void Handle(Event @event);
    }
}
