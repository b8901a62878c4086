/*
 * A serializable, mutable record of a loop fault: message text, a variable descriptor with a value
 * range, a comment and a target screen. Every property is a plain get/set over its field with no
 * checks, and the parameterless constructor sets nothing.
 */
using Owen.ProgrammableRelay;
using System;
using System.Security.Permissions;

namespace ElreVio.Visualization.Entities;

[Serializable]
internal sealed class LoopFault
{
    private string _text;
    private IVariableDescriptor _variableDescriptor;
    private ValueRange _variableValue;
    private string _comment;
    private Screen _transition;

    public Screen Transition
    {
        get => _transition;
        set => _transition = value;
    }

    public string Comment
    {
        get => _comment;
        set => _comment = value;
    }

    public ValueRange VariableValue 
    { 
        get => _variableValue;
        set => _variableValue = value;
    }
    public IVariableDescriptor VariableDescriptor
    {
        get => _variableDescriptor;
        set => _variableDescriptor = value;
    }

    public string Text
    {
        get => _text;
        set => _text = value;
    }
   
    public LoopFault()
    {

    }
}
