/*
 * Wraps a tree node command with its menu text, description and image, and reports whether the
 * command is enabled for a set of tree nodes.
 */
using System.Collections.Generic;
using System.Drawing;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Domain.ContainersVer2;
using CommandProcessor;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2;

public sealed class CommandViewModel : ICommandDescription
{
    private readonly TreeNodeCommand _command;
    public string Text { get; }
    public string Description { get; }
    public Image Image { get; }
    public ITreeNodeCommand Command => _command;



    public CommandViewModel(TreeNodeCommand command, string text, string description, Image image)
    {
        Text = text;
        Description = description;
        Image = image;
        _command = command;
    }

    public bool GetEnabledStateByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes)
    {
        // Only a ContractException whose innermost exception is an UnhandledCommandException
        // counts as disabled; any other exception propagates to the caller.
        try
        {
            return _command.CanExecute(treeNodes);
        }
        catch (ContractException e) when (e.GetBaseException() is UnhandledCommandException)
        {
            return false;
        }
    }
}
