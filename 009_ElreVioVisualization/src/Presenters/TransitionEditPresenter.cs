using System.Collections.Generic;
using Nevron.Diagram;
using Nevron.Filters;
using ElreVio.Visualization.Elements.ElementProperties;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Presenters;

internal sealed class TransitionEditPresenter :
    BindingEditBasePresenter<TransitionToScreen>
{
    bool _isVariableScreen;
    IVariableDescriptor _variableScreenNumber;
    IVariableDescriptor _variableCondition;
    ScreenDevice _screenDevice;
    ButtonEvent _buttonEvent;


    /// <summary>
    /// IsScreenNumberConstant and IsScreenNumberVariable are two views of one flag; setting either
    /// one sets the other to the opposite value.
    /// </summary>
    public bool IsScreenNumberConstant
    {
        get { return !_isVariableScreen; }
        set { _isVariableScreen = !value; }
    }

    public bool IsScreenNumberVariable
    {
        get { return _isVariableScreen; }
        set { _isVariableScreen = value; }
    }

    public string ScreenVariableDescriptorAsString
    {
        get { return _variableScreenNumber is null ? string.Empty : _variableScreenNumber.ToString(); }
    }

    internal IVariableDescriptor ScreenVariableDescriptor
    {
        get { return _variableScreenNumber; }
        set { _variableScreenNumber = value; }
    }

    public string ConditionVariableAsString
    {
        get { return _variableCondition is null ? string.Empty : _variableCondition.ToString(); }
    }

    public IVariableDescriptor ConditionVariableDescriptor
    {
        get { return _variableCondition; }
        set { _variableCondition = value; }
    }

    public ScreenDevice ScreenDevice
    {
        get { return _screenDevice; }
        set { _screenDevice = value; }
    }

    public ButtonEvent ButtonEvent
    {
        get { return _buttonEvent; }
        set { _buttonEvent = value; }
    }

    public bool IsVariableEvents
    {
        // Unlike the other properties, the event-type pair writes straight into the transition at
        // once rather than waiting for OnOk; setting one to false selects the other type.
        get { return _propertyValue.EventType == TypeEvents.VariableEvents; }
        set { _propertyValue.EventType = value ? TypeEvents.VariableEvents : TypeEvents.ButtonEvents; }
    }

    public bool IsButtonEvents
    {
        get { return _propertyValue.EventType == TypeEvents.ButtonEvents; }
        set { _propertyValue.EventType = value ? TypeEvents.ButtonEvents : TypeEvents.VariableEvents; }
    }


    public TransitionEditPresenter(
        TransitionToScreen transition,
        IHostContract host)
        : base(transition, host)
    {
        object value = transition.NumberScreen.Value;
        _variableScreenNumber = value as IVariableDescriptor;
        _screenDevice = value as ScreenDevice;

        value = transition.Condition.Value;
        // A condition that holds no variable falls back to the host's empty descriptor;
        // _buttonEvent stays null unless the condition holds a ButtonEvent.
        _variableCondition = value as IVariableDescriptor ?? host.EmptyVariableDescriptor;
        _buttonEvent = value as ButtonEvent;

        // Variable mode is chosen exactly when the transition's screen value holds a variable
        // descriptor.
        _isVariableScreen = _variableScreenNumber != null;
    }


    /// <summary>
    /// Evaluated lazily: ScreenDevice.Empty comes first, followed by the screen of each
    /// ScreenBaseShape on the owner's active layer except the owner. The cast of owner throws only
    /// once enumeration begins.
    /// </summary>
    internal IEnumerable<ScreenDevice> GetAllScreens(NDiagramElement owner)
    {
        yield return ScreenDevice.Empty;

        var passedTransitions = new List<TransitionToScreen>();
        var screenProperty = ((ScreenBaseShape)owner).ScreenProperty as ScreenShapeProperty;
        if (screenProperty is not null)
            passedTransitions.AddRange(screenProperty.Transitions.GetTransitions());

        foreach (ScreenBaseShape item in owner.Drawing.ActiveLayer.Children(new NInstanceOfTypeFilter(typeof(ScreenBaseShape))))
        {
            if (item != owner)
                yield return item.ScreenProperty.Screen;
        }
    }

    internal void OnOk()
    {
        // Variable mode with the empty descriptor gives ScreenDevice.Empty, variable mode with a
        // real descriptor gives that descriptor, and constant mode gives the selected screen
        // device.
        var targetScreen = _isVariableScreen
            ? (_variableScreenNumber != _host.EmptyVariableDescriptor
                ? (object)_variableScreenNumber
                : ScreenDevice.Empty)
            : _screenDevice;
        // The change is detected before the new value overwrites the old one.
        var isScreenChanged = !(_propertyValue.NumberScreen.Value == targetScreen);
        _propertyValue.NumberScreen.Value = targetScreen;

        // With no target screen the condition is always the empty descriptor. Otherwise it is the
        // condition variable, or the empty descriptor if none is set, for variable events, and the
        // selected ButtonEvent for button events.
        var condition = targetScreen != ScreenDevice.Empty
            ? IsVariableEvents
                ? (object)(_variableCondition ?? _host.EmptyVariableDescriptor)
                : _buttonEvent
            : _host.EmptyVariableDescriptor;
        var isConditionChanged = !(_propertyValue.Condition.Value == condition);
        _propertyValue.Condition.Value = condition;

        // The project is marked modified only when the screen or the condition changed; the cast
        // throws if the host does not implement IProjectModifier.
        if (isScreenChanged || isConditionChanged)
            ((IProjectModifier)_host).SetModifiedProject();
    }
}
