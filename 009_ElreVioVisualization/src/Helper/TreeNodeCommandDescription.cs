/*
 * Pairs a tree node command with its menu text, description and image, and decides whether it is
 * enabled through a delegate supplied at construction.
 */
using ElreVio.Visualization.Domain;

using System;
using System.Collections.Generic;
using System.Drawing;

namespace ElreVio.Visualization.Helper;

internal sealed class TreeNodeCommandDescription : ICommandDescription
{
    private readonly Func<bool> _canExecuteFunc;
    private string? _text;
    private string? _description;
    private Image? _image;

    public TreeNodeCommandDescription(ITreeNodeCommand command, Func<bool> canExecuteFunc)
    {
        Command = command;
        _canExecuteFunc = canExecuteFunc;
    }

    /// <summary>
    /// Copies only the text from the other description; command, description, image and the
    /// enablement delegate are left unset.
    /// </summary>
    public TreeNodeCommandDescription(ICommandDescription other)
    {
        _text = other.Text;
    }

    public string? Text
    {
        get
        {
            return _text;
        }

        set
        {
            _text = value;
        }
    }

    public string? Description
    {
        get
        {
            return _description;
        }

        set
        {
            _description = value;
        }
    }

    public Image? Image
    {
        get
        {
            return _image;
        }

        set
        {
            _image = value;
        }
    }

    public bool GetEnabledStateByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes)
    {
        // The given nodes are ignored; enablement comes only from the constructor's delegate,
        // which is evaluated on every call.
        return _canExecuteFunc();
    }

    public ITreeNodeCommand Command { get; }
}
