/*
 * Copies and pastes visualization tree nodes by sending clipboard commands, built from node
 * UniqueId values, to an injected command processor. Copy sends the ids of the given nodes, while
 * PasteTo sends the ids of the tree's currently selected nodes from a thread-pool task. Every
 * other member of the interface throws NotSupportedException, so this type serves only tree-level
 * copy and paste.
 */
using ElreVio.Visualization.Domain;
using CommandProcessor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VisualizationContext.Messages.Commands;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2
{
    internal sealed class TreeCopyPasteService : IScreenCopyPasteService
    {
        private readonly ICommandProcessor _visualizationModule;

        public TreeCopyPasteService(ICommandProcessor visualizationModule)
        {
            _visualizationModule = visualizationModule;
        }

        /// <summary>
        /// Select projects the ids lazily, so selectedNodes is enumerated when the command reads
        /// them, not here; the handler's result then goes through
        /// ThrowIfCommandExecutedWithException before this method returns.
        /// </summary>
        public void Copy(IEnumerable<ITreeNodeDescription> selectedNodes)
        {
            _visualizationModule.Handle(
                new CopyToClipboardCommand(selectedNodes.Select(item => item.UniqueId)))
                .ThrowIfCommandExecutedWithException();
        }

        public void Copy(IEnumerable<ControlElement> controlElements)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Handle and the result check both run inside Task.Run, so the selection is read on a pool
        /// thread and any exception raised there reaches the caller when the returned task is
        /// awaited.
        /// </summary>
        public async Task PasteTo(IVisualizationTree visualizationTree)
        {
            await Task.Run(() =>
                _visualizationModule.Handle(
                     new PasteFromClipboardCommand(visualizationTree.SelectedNodeDescriptions.Select(item => item.UniqueId)))
                     .ThrowIfCommandExecutedWithException());
        }

        public Task PasteTo(ITreeNodeDescription groupNode, IVisualizationTree visualizationTree)
        {
            throw new NotSupportedException();
        }

        public Task PasteTo(ScreenDrawingDocument screenDrawingDocument, Nevron.Diagram.WinForm.NSelection selection)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws instead of answering, so callers cannot use this service to ask whether pasting
        /// is possible.
        /// </summary>
        public bool CanPaste()
        {
            throw new NotSupportedException();
        }
    }
}
