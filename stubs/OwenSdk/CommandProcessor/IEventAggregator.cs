// Stand-in for the vendor library CommandProcessor: publishes events to the registered handlers (the host implements it).
using System;

namespace CommandProcessor
{
    public interface IEventAggregator
    {
        void Publish(Event @event);

        IDisposable RegisterHandler(object handler);
    }
}
