// Stand-in for the host's program messages: unwrap the object dragged from the host's library.
using CommandProcessor;

namespace ProgramRelayFbd.Messages.Commands
{
    public sealed class GetRealObjectFromDropDataCommand : Command
    {
        public GetRealObjectFromDropDataCommand(object data)
        {
            Data = data;
        }

        public object Data { get; }
    }
}
