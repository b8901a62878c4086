// Stand-in for the host's program messages: the object dragged from the library.
using CommandProcessor;

namespace ProgramRelayFbd.Messages.CommandResults
{
    public sealed class GetRealObjectFromDropDataResult : CommandResult
    {
        public GetRealObjectFromDropDataResult(object realObject)
        {
            RealObject = realObject;
        }

        public object RealObject { get; }
    }
}
