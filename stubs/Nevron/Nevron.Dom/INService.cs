// Stand-in for Nevron's document service (one the document's service manager holds): it can be stopped and started.
namespace Nevron.Dom
{
    public interface INService
    {
        bool IsStarted { get; }

        void Start();

        void Stop();
    }
}
