// Stand-in for the host's visualization-context messages: whether a tree command can run.
using CommandProcessor;

namespace VisualizationContext.Messages.CommandResults
{
    public sealed class GetCommandStateResult : CommandResult
    {
        public GetCommandStateResult(bool canExecute)
        {
            CanExecute = canExecute;
        }

        public bool CanExecute { get; }
    }
}
