using System;
using System.Linq;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.Persistency;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.Tree.Commands
{
    internal sealed class TreeCommandsRepository : ITreeCommandsRepository
    {
        public TreeCommandsRepository(VisualizationTreeModel tree, IHost host, IPersistencyModelSerializer serializer, IMessenger messenger)
        {
            var project = (IHostProject)host;
            AddGroupCommand = new AddGroupCommand(project, root => tree.AddGroup(root));
            AddScreenCommand = new AddScreenCommand(tree, project);
            DeleteNodeCommand = new DeleteNodeCommand(tree, project, messenger);
            CopyNodeCommand = new CopyNodeCommand(serializer);
            PasteNodeCommand = new PasteNodeCommand(tree, project, serializer);
            OpenEditorCommand = new OpenEditorCommand();
            OpenScreensTransitionsEditorCommand = new OpenScreensTransitionsEditorCommand();
        }

        public ITreeNodeCommand CopyNodeCommand { get; }
        public ITreeNodeCommand PasteNodeCommand { get; }
        public ITreeNodeCommand AddScreenCommand { get; }
        public ITreeNodeCommand AddGroupCommand { get; }
        public ITreeNodeCommand DeleteNodeCommand { get; }
        public ITreeNodeCommand OpenEditorCommand { get; }
        public ITreeNodeCommand OpenScreensTransitionsEditorCommand { get; }

        public ITreeNodeCommand GetCommandById(Guid id) => new[]
        {
            CopyNodeCommand, PasteNodeCommand, AddScreenCommand, AddGroupCommand, DeleteNodeCommand, OpenEditorCommand, OpenScreensTransitionsEditorCommand,
        }.FirstOrDefault(c => c.Id == id);
    }
}
