/*
 * Forwards undo and redo for one document to the visualization context processor, and holds
 * can-undo and can-redo flags that other code sets.
 */
using System;
using CommandProcessor;
using Owen.ExternalInterfaces.Interfaces;
using VisualizationContext.Messages.Commands;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2;

internal sealed class HistoryService : IHistoryService
{
    /// <summary>
    /// Both flags start false and change only through the Enable and Disable methods; Undo and Redo
    /// do not update them.
    /// </summary>
    private bool _canUndo, _canRedo;
    private readonly ICommandProcessor _visualizationContextProcessor;
    public Guid DocumentUniqueId { get; }

    public HistoryService(ICommandProcessor visualizationContextProcessor, Guid documentUniqueId)
    {
        _visualizationContextProcessor = visualizationContextProcessor;
        DocumentUniqueId = documentUniqueId;
    }

    public void Undo()
    {
        try
        {
            _visualizationContextProcessor.Handle(new UndoCommand(DocumentUniqueId)).ThrowIfCommandExecutedWithException();
        }
        catch (ContractException exception)
        {
            // Only the innermost exception's message is kept; the contract exception itself is not
            // attached to the new exception.
            throw new InvalidOperationException(exception.GetBaseException().Message);
        }
    }

    public void Redo()
    {
        try
        {
            _visualizationContextProcessor.Handle(new RedoCommand(DocumentUniqueId)).ThrowIfCommandExecutedWithException();
        }
        catch (ContractException exception)
        {
            throw new InvalidOperationException(exception.GetBaseException().Message);
        }
    }

    /// <summary>
    /// Reports the stored flag without asking the processor.
    /// </summary>
    public bool CanUndo() => _canUndo;

    public bool CanRedo() => _canRedo;

    internal void EnableUndo() => _canUndo = true;

    internal void DisableUndo() => _canUndo = false;

    internal void EnableRedo() => _canRedo = true;

    internal void DisableRedo() => _canRedo = false;
}
