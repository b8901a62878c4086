/*
 * Serializes the current visualization by sending a new, empty serialize command to the
 * visualization command processor and returning the bytes from its result. A failed command is
 * rethrown as an exception, and the incoming command's contents are not read.
 */
using ElreVio.Visualization.ApplicationLayer;
using CommandProcessor;
using System.Collections.Generic;
using VisualizationContext.Messages.CommandResults;

namespace ElreVio.Visualization.Infrastructure.Adapters.ContainersVer2;

public sealed class SerializeGraphicCommandProcessor : ISerializeCommandProcessor
{
    private readonly ICommandProcessor _visualizationContext;

    public SerializeGraphicCommandProcessor(ICommandProcessor visualizationContext)
        => _visualizationContext = visualizationContext;

    public IEnumerable<byte> Handle(SerializeCommand command)
        => _visualizationContext.Handle(new VisualizationContext.Messages.Commands.SerializeCommand()).ThrowIfCommandExecutedWithException().As<SerializeResult>().SerializedData;
}
