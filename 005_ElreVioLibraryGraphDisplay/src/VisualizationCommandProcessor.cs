/*
 * Receives commands from the visualization context, dispatches each by its runtime type to a
 * handler, and turns the outcome into a CommandResult. Handlers work on the VisualizationAdapter
 * passed in at construction. The load-default and deserialize handlers install a new
 * VisualizationTree on it, and the node, clipboard, scale, serialize and state handlers all read
 * _adapter.VisualizationTree, so they act on whichever tree was installed last. Node-oriented
 * requests resolve Guid ids to tree nodes and hand them to commands from the tree's
 * TreeCommandsRepository. Undo, redo and toolbar requests are only forwarded as bus messages.
 */
using System;
using System.Linq;
using ElreVio.LibraryGraphDisplay.Compilation;
using ElreVio.LibraryGraphDisplay.Tree.Commands;
using CommandProcessor;
using VisualizationContext.Messages;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.CommandResults;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Tree;
using ElreVio.LibraryGraphDisplay.Models;
using Command = CommandProcessor.Command;

namespace ElreVio.LibraryGraphDisplay
{
    /// <summary>
    /// Holds no state besides the adapter reference; results are new objects or the shared
    /// SuccessfulResult.Instance.
    /// </summary>
    [Serializable]
    internal sealed class VisualizationCommandProcessor : CommandProcessor.ICommandProcessor
    {
        private readonly VisualizationAdapter _adapter;

        public VisualizationCommandProcessor(VisualizationAdapter adapter)
        {
            // A null adapter throws ArgumentNullException here, at construction, instead of on the
            // first command.
            _adapter = adapter ?? throw new System.ArgumentNullException(nameof(adapter));
        }

        public CommandResult Handle(Command command)
        {
            // Exceptions from any handler are caught below and returned as ErrorResult, so a
            // failing handler does not make Handle throw; a command of a type not listed yields an
            // ErrorResult wrapping UnhandledCommandException.
            try
            {
                // Type patterns are tested top to bottom, so a command object that matches more
                // than one listed type is handled by the first match.
                return command switch
                {
                    LoadDefaultTreeCommand lc => HandleDefaultTree(lc),
                    GetCommandState gc => HandleCommandState(gc),
                    ExecuteNodeCommand en => HandleExecute(en),
                    CanMoveTreeNodeCommand cn => HandleCanMoveNode(cn),
                    MoveTreeNodeCommand mn => HandleMoveNode(mn),
                    RemoveNodeFromTreeCommand r => HandleRemoveNode(r),
                    CopyToClipboardCommand c => HandleCopyToClipboard(c),
                    PasteFromClipboardCommand p => HandlePastFromClipboard(p),
                    BuildCommand b => HandleBuild(b),
                    GetAllocatedMemorySizeCommand a => HandleAllocatedMemorySize(a),
                    SetEditorScaleCommand s => HandleSetEditorScale(s),
                    GetLibraryComponentsCommand c => HandleLibraryComponents(c),

                    SerializeCommand s => HandleSerialize(s),
                    DeserializeCommand d => HandleDeserialize(d),

                    UndoCommand d => HandleUndo(d),
                    RedoCommand d => HandleRedo(d),

                    ExecuteToolbarCommand t => HandleToolbarCommand(t),

                    _ => new ErrorResult(new UnhandledCommandException(command)),
                };
            }
            catch (Exception exception)
            {
                return new ErrorResult(exception);
            }
        }

        /// <summary>
        /// Undo, redo and toolbar handlers only send a message on the adapter's CommonBusMessenger
        /// and report success whatever the receivers do with it.
        /// </summary>
        private CommandResult HandleToolbarCommand(ExecuteToolbarCommand toolbarCommand)
        {
            _adapter.CommonBusMessenger.Send(new HostToolbarCommandExecutedMessage(toolbarCommand.CommandUniqueId));
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleRedo(RedoCommand redo)
        {
            _adapter.CommonBusMessenger.Send(new ScreenRedoCommandMessage(redo.DocumentUId));
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleUndo(UndoCommand undo)
        {
            _adapter.CommonBusMessenger.Send(new ScreenUndoCommandMessage(undo.DocumentUId));
            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// The package location is stored on the adapter, and also given to the descriptor wrapper,
        /// before the new tree is created. The previous tree is replaced, filled from command.Data,
        /// and converted to a TreeDescription for the caller.
        /// </summary>
        private CommandResult HandleDeserialize(DeserializeCommand command)
        {
            _adapter.DevicePackageLocation = command.DevicePackageLocation;
            _adapter.VisualizationTree = _adapter.CreateVisualizationTree(command.EventAggregator, command.Host,
                new DisplayDescriptorWrapper(command.DisplayDescriptor, command.DevicePackageLocation));
            _adapter.VisualizationTree.Deserialize(command.Data);
            TreeDescription tree = InnerTreeToContextTreeConverter.Convert(_adapter.VisualizationTree);
            return new DeserializeResult(tree);
        }

        private CommandResult HandleSerialize(SerializeCommand _)
        {
            try
            {
                // Build runs before serialization, and an exception from either step is returned
                // as an ErrorResult here.
                _adapter.Build();
                return new SerializeResult(_adapter.VisualizationTree.Serialize().ToArray());
            }
            catch (Exception e)
            {
                return new ErrorResult(e);
            }
        }

        private CommandResult HandlePastFromClipboard(PasteFromClipboardCommand pasteFromClipboard)
        {
            try
            {
                // A ScreenTypeMismatchException from paste is shown through the host's
                // NotifyOnVisualizationError and the command still reports success; other
                // exceptions reach Handle's catch.
                ITreeNodeCommand pasteCommand = _adapter.VisualizationTree.TreeCommandsRepository.PasteNodeCommand;
                return ExecuteCommandOnNodes(pasteFromClipboard.SelectedNodeUniqueIds, pasteCommand);
            }
            catch (ScreenTypeMismatchException e)
            {
                _adapter.VisualizationHost.NotifyOnVisualizationError(e.Message);
                return SuccessfulResult.Instance;
            }
        }

        private CommandResult HandleCopyToClipboard(CopyToClipboardCommand copyToClipboard)
        {
            ITreeNodeCommand copyCommand = _adapter.VisualizationTree.TreeCommandsRepository.CopyNodeCommand;
            return ExecuteCommandOnNodes(copyToClipboard.SelectedNodeUniqueIds, copyCommand);
        }

        private CommandResult HandleRemoveNode(RemoveNodeFromTreeCommand removeNodeFromTree)
        {
            ITreeNodeCommand deleteCommand = _adapter.VisualizationTree.TreeCommandsRepository.DeleteNodeCommand;
            return ExecuteCommandOnNodes(removeNodeFromTree.SelectedNodeUniqueIds, deleteCommand);
        }

        private CommandResult ExecuteCommandOnNodes(System.Collections.Generic.IEnumerable<System.Guid> selectedNodeUniqueIds, ITreeNodeCommand treeCommand)
        {
            var selectedNodes = selectedNodeUniqueIds
                .Select(_adapter.VisualizationTree.GetNodeById)
                .NotNull();

            // When CanExecute rejects the selection nothing runs, yet success is returned, so a
            // caller cannot tell a skipped copy, paste or delete from a performed one.
            if (treeCommand.CanExecute(selectedNodes)) treeCommand.Execute(selectedNodes);
            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// No validation happens here; CanMoveNode is a separate command and, unlike this one,
        /// takes no insertion position.
        /// </summary>
        private CommandResult HandleMoveNode(MoveTreeNodeCommand moveNode)
        {
            _adapter.VisualizationTree.MoveNode(moveNode.MovingNodeUniqueId, moveNode.ParentNodeUniqueId, moveNode.InsertionPosition);
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleCanMoveNode(CanMoveTreeNodeCommand moveNode)
        {
            bool canMove = _adapter.VisualizationTree.CanMoveNode(moveNode.MovingNodeUniqueId, moveNode.ParentNodeUniqueId);
            return new CanMoveTreeNodeResult(canMove);
        }

        private CommandResult HandleLibraryComponents(GetLibraryComponentsCommand _)
        {
            // Local functions map each LibraryGroup and its Children into context descriptors; the
            // Select calls are deferred, so the conversion happens whenever those sequences are
            // enumerated.
            VisualizationContext.Messages.LibraryGroupDescriptor Convert(LibraryGroup descriptor)
            {
                return new VisualizationContext.Messages.LibraryGroupDescriptor(descriptor.Name, descriptor.Image, descriptor.SmallImage, descriptor.Children.Select(ConvertElement));
            }

            VisualizationContext.Messages.LibraryElementDescriptor ConvertElement(LibraryElement descriptor)
            {
                return new VisualizationContext.Messages.LibraryElementDescriptor(descriptor.IconImage, descriptor.ThumbnailImage, descriptor.LibraryELementTitle, descriptor.LibraryElementDescription, descriptor.Prototype);
            }

            return new GetLibraryComponentsResult(_adapter.LibraryGroupDescriptors.Select(Convert));
        }


        private CommandResult HandleSetEditorScale(SetEditorScaleCommand command)
        {
            // First throws InvalidOperationException when no screen node has the document's id,
            // and Handle returns that as an ErrorResult; the new scale is written straight to the
            // screen's editor.
            var currentScreen = _adapter.VisualizationTree.ScreenNodes
                .First(n => n.Id == command.DocumentUniqueId);

            currentScreen.Editor.Scale = command.ScaleValue;
            return SuccessfulResult.Instance;
        }

        /* Занятый объем памяти */
        private CommandResult HandleAllocatedMemorySize(GetAllocatedMemorySizeCommand _)
        {
            var ramUsage = _adapter.CalculateDeviceRamUsage();

            // Only the System and External memory types are mapped, to OperatingMemory and
            // FlashMemory respectively; any other type throws NotImplementedException, which
            // Handle converts to an ErrorResult.
            var memoryType = ramUsage.Type switch
            {
                Compilation.MemoryType.System => StorageType.OperatingMemory,
                Compilation.MemoryType.External => StorageType.FlashMemory,
                _ => throw new NotImplementedException(ramUsage.Type.ToString()),
            };

            return new GetAllocatedMemorySizeResult(ramUsage.Size, memoryType);
        }

        /* Компиляция */
        private CommandResult HandleBuild(BuildCommand _)
        {
            // The build's resources and links are projected into DeviceResource and LinkToVariable
            // entries, and each resource's data is turned into an array with ToArray.
            CompilationResourcesManager compilationResult = _adapter.Build();

            return new BuildResult(
                compilationResult.Resources.Select(r => new DeviceResource(r.TargetAddress, r.Resource.ToArray(), r.Name)),
                compilationResult.Links.Select(l => new LinkToVariable(l.Variable, l.TargetContainer, l.NodeIndexToLink))
            );
        }

        /*Выполнение команды*/
        private CommandResult HandleExecute(ExecuteNodeCommand command)
        {
            var nodes = command.TreeNodeUniqueIds
                .Select(_adapter.VisualizationTree.GetNodeById)
                .NotNull();

            // An unknown command id makes the null-conditional skip execution, and success is
            // still returned.
            _adapter.VisualizationTree.TreeCommandsRepository.GetCommandById(command.CommandUniqueId)?.Execute(nodes);
            return SuccessfulResult.Instance;
        }

        /*Команды доступности*/
        private GetCommandStateResult HandleCommandState(GetCommandState command)
        {
            var nodes = command.NodeUniqueIds
                .Select(_adapter.VisualizationTree.GetNodeById)
                .NotNull();

            // For an unknown command id the ?. yields null, and comparing with true turns that
            // into false instead of an error.
            var canExecute = _adapter.VisualizationTree.TreeCommandsRepository.GetCommandById(command.CommandUniqueId)?.CanExecute(nodes) == true;
            return new GetCommandStateResult(canExecute);
        }

        /*Создание дерева*/
        private LoadDefaultTreeResult HandleDefaultTree(LoadDefaultTreeCommand command)
        {
            // Follows the same sequence as deserialization, except that the new tree is filled by
            // LoadDefaultTree instead of from serialized data.
            _adapter.DevicePackageLocation = command.DevicePackageLocation;
            _adapter.VisualizationTree = _adapter.CreateVisualizationTree(command.EventAggregator, command.Host, new DisplayDescriptorWrapper(command.DisplayDescriptor, command.DevicePackageLocation));
            _adapter.VisualizationTree.LoadDefaultTree();

            TreeDescription tree = InnerTreeToContextTreeConverter.Convert(_adapter.VisualizationTree);
            return new LoadDefaultTreeResult(tree);
        }
    }
}
