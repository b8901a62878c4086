// Stand-in for Nevron's own history of a document, which the parts stop (they keep their own history).
namespace Nevron.Diagram
{
    public class NHistoryService : Nevron.Dom.INService
    {
        public bool IsStarted { get; private set; } = true;

        public void Start() => IsStarted = true;

        public void Stop() => IsStarted = false;
    }
}
