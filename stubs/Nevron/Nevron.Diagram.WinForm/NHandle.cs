// Stand-in for Nevron's interaction handle being dragged: the bounds changes it makes go through the
// document's event sink.
namespace Nevron.Diagram.WinForm
{
    public class NHandle
    {
        public NHandle(NModel target)
        {
            Target = target;
        }

        public NModel Target { get; }

        public NDocumentEventSinkService EventSinkService => Target.Drawing.EventSinkService;
    }
}
