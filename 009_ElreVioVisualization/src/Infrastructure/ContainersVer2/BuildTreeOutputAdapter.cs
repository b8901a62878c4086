/*
 * Runs the visualization module's build command and turns its output into builder calls and
 * resource records. The host's variable source resolves each link returned by the build to a
 * variable descriptor, and the link is handed to the builder facade before the method returns. The
 * resource records, by contrast, are projected lazily from the build result.
 */
using CommandProcessor;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using System.Collections.Generic;
using System.Linq;
using ElreVio.Visualization.Entities.ContainersVer2;
using ElreVio.Visualization.Domain.ContainersVer2;

namespace ElreVio.Visualization.Infrastructure.ContainersVer2;

internal sealed class BuildTreeOutputAdapter : IBuildTreeOutputAdapter
{
    private readonly ICommandProcessor _visualizationModule;
    private readonly IHostContract _host;

    public BuildTreeOutputAdapter(ICommandProcessor visualizationModule, IHostContract host)
    {
        _visualizationModule = visualizationModule;
        _host = host;
    }

    public IEnumerable<ResourceRecord> BuildTree(IVisualizationBuilderFacade builderFacade)
    {
        // A command that ran with an exception throws here, so in that case no links are built.
        var buildResult = _visualizationModule.Handle(new VisualizationContext.Messages.Commands.BuildCommand())
            .ThrowIfCommandExecutedWithException()
            .As<VisualizationContext.Messages.CommandResults.BuildResult>();

        IVariableSource variableSource = _host.GetVariableSource();


        foreach (VisualizationContext.Messages.LinkToVariable linkToVariable in buildResult.LinkToVariables)
        {
            IVariableDescriptor descriptor = variableSource.GetVariableDescriptor(linkToVariable
                .VariableUniqueId);
            builderFacade.BuildLinkFromVariable(descriptor, linkToVariable.ContainerName, linkToVariable.NodeIndex);
        }

        return buildResult.DeviceResources.Select(r => new ResourceRecord(r.Address, r.Name, r.Resource));
    }
}
