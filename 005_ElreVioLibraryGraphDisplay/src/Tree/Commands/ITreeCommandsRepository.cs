/*
 * Supplies the tree's node commands. They can be looked up by Guid or taken from named properties
 * for copy, paste, adding screens or groups, deleting, and opening editors.
 */
using System;
using System.Drawing.Design;
using System.Windows.Media.Converters;

namespace ElreVio.LibraryGraphDisplay.Tree.Commands
{
    public interface ITreeCommandsRepository
    {
        ITreeNodeCommand GetCommandById(Guid id);
        ITreeNodeCommand CopyNodeCommand { get; }
        ITreeNodeCommand PasteNodeCommand { get; }
        ITreeNodeCommand AddScreenCommand { get; }
        ITreeNodeCommand AddGroupCommand { get; }
        ITreeNodeCommand DeleteNodeCommand { get; }
        ITreeNodeCommand OpenEditorCommand { get; }
        ITreeNodeCommand OpenScreensTransitionsEditorCommand { get; }
    }
}
