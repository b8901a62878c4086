/*
 * Sends tree node commands to a command processor as messages that carry the command id and the
 * ids of the selected nodes, either to run the command or to ask whether it is enabled.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Domain.ContainersVer2;
using CommandProcessor;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.CommandResults;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2;

internal sealed class ExecuteTreeNodeCommandService : IExecuteTreeNodeCommandService
{
    private readonly ICommandProcessor _visualizationModule;

    public ExecuteTreeNodeCommandService(ICommandProcessor visualizationModule)
    {
        _visualizationModule = visualizationModule;
    }

    public void Execute(ITreeNodeCommand command, IEnumerable<ITreeNodeDescription> treeNodes)
    {
        var message = new ExecuteNodeCommand(command.UniqueId, treeNodes.Select(item => item.UniqueId));
        try
        {
            // A contract failure is rethrown as UnhandledCommandException holding the sent
            // message, so callers can tell which command failed.
            _visualizationModule.Handle(message).ThrowIfCommandExecutedWithException();
        }
        catch (ContractException exception)
        {
            throw new UnhandledCommandException(message, exception);
        }
    }

    public bool CanExecute(ITreeNodeCommand command, IEnumerable<ITreeNodeDescription> treeNodes)
    {
        try
        {
            // The state query must come back as GetCommandStateResult; any ContractException, from
            // the handler or the result check, makes the command report disabled.
            var commandResult = _visualizationModule.Handle(new GetCommandState(command.UniqueId, treeNodes.Select(item => item.UniqueId))).ThrowIfCommandExecutedWithException().As<GetCommandStateResult>();
            return commandResult.Enabled;
        }
        catch (ContractException)
        {
            return false;
        }
    }
}
