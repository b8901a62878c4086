/*
 * Holds one copied screen: its device with the transitions and variables that go with it. The
 * constructor copies both sequences into arrays, so later changes to the caller's collections do
 * not reach this object. Any null argument throws ArgumentNullException. Only code in the same
 * assembly can create it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.ApplicationLayer.CopyPaste;


public sealed class ScreenCopyData
{
    readonly ScreenDevice _device;
    readonly TransitionToScreen[] _transitions;
    readonly IVariableDescriptor[] _variables;

    internal ScreenCopyData(
        ScreenDevice device,
        IEnumerable<TransitionToScreen> transitions,
        IEnumerable<IVariableDescriptor> variables)
    {
        _device = device
            ?? throw new ArgumentNullException(nameof(device));
        // Null is checked before ToArray is called, so a null sequence throws with the parameter's
        // name rather than failing inside LINQ.
        _transitions = transitions?.ToArray()
            ?? throw new ArgumentNullException(nameof(transitions));
        _variables = variables?.ToArray()
            ?? throw new ArgumentNullException(nameof(variables));
    }

    public ScreenDevice Device => _device;

    public IEnumerable<TransitionToScreen> Transitions => _transitions;

    public IEnumerable<IVariableDescriptor> Variables => _variables;
}
