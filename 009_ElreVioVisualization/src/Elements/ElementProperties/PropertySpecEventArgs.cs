/*
 * Connects BasePropertyElement inner properties to the component-model property grid.
 * ElementPropertyDescriptor reads a value by passing a PropertySpecEventArgs to the element's
 * OnPropertyGetValue and returning whatever the handler put in Value. A write first captures the
 * old value, then calls OnPropertySetValue. If the handler did not cancel and the control has a
 * drawing with a recording HistoryManager, it records a PropertyChangedAction inside a group
 * transaction that is committed later on the synchronization context. ShouldSerializeValue finds a
 * private ShouldSerialize<Name> method on the element by reflection.
 */
using System.ComponentModel;
using System.Reflection;
using System.Threading;

using Nevron.Diagram;

using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.History;

using ElreVio.Visualization.Helper;

namespace ElreVio.Visualization.Elements.ElementProperties;

public sealed class PropertySpecEventArgs : EventArgs
{
    private readonly PropertyInfo property;
    private object val;

    /// <summary>
    /// A set handler sets this to stop the descriptor before any history is recorded.
    /// </summary>
    internal bool Canceled { get; set; }

    public PropertySpecEventArgs(PropertyInfo property, object val)
    {
        this.property = property;
        this.val = val;
    }

    public PropertyInfo Property => property;

    public object Value
    {
        get => val;
        set => val = value;
    }
}

internal sealed class ElementPropertyDescriptor : PropertyDescriptor
{
    private readonly ControlElement _control;
    private readonly BasePropertyElement _propertyElement;
    private readonly PropertyInfo _innerValueInfo;
    private readonly object _defaultValue;

    public BasePropertyElement PropertyElement => _propertyElement;

    public override Type ComponentType => _propertyElement.GetType();

    /// <summary>
    /// True when the attributes given to the constructor include ReadOnly(true).
    /// </summary>
    public override bool IsReadOnly => Attributes.Matches(ReadOnlyAttribute.Yes);

    public override Type PropertyType => _innerValueInfo.PropertyType;

    /// <summary>
    /// The descriptor's Name comes from innerValueInfo.Name. ShouldSerializeValue builds its method
    /// name from it.
    /// </summary>
    public ElementPropertyDescriptor(
        ControlElement control,
        BasePropertyElement propertyElement,
        PropertyInfo innerValueInfo, 
        object innerDefaultValue,
        Attribute[] attrs)  
        : base(innerValueInfo.Name, attrs)
    {
        _control = control;
        _propertyElement = propertyElement;
        _innerValueInfo = innerValueInfo;
        _defaultValue = innerDefaultValue;
    }

    /// <summary>
    /// Without a default the value cannot be reset. GetValue ignores its component argument, so
    /// passing the PropertyInfo here is harmless.
    /// </summary>
    public override bool CanResetValue(object component)
    {
        if (_defaultValue == null)
            return false;
        return !Equals(GetValue(_innerValueInfo), _defaultValue);
    }

    public override object GetValue(object component)
    {
        // Value starts as null and stays null unless OnPropertyGetValue fills it in.
        PropertySpecEventArgs eventArgs = new(_innerValueInfo,null);
        _propertyElement.OnPropertyGetValue(eventArgs);
        return eventArgs.Value;
    }

    public override void ResetValue(object component)
    {
        // Goes through the full SetValue path, so a reset is recorded in history like any other
        // edit.
        SetValue(_innerValueInfo, _defaultValue);
    }

    public override void SetValue(object component, object? value)
    {
        PropertySpecEventArgs eventArgs = new(_innerValueInfo, value);
        // Read before the set handler runs so the undo entry holds the prior state.
        object oldValue = GetValue(component);
        _propertyElement.OnPropertySetValue(eventArgs);

        if (eventArgs.Canceled)
            return;

        var drawing = _control.Drawing;

        // Without a drawing there is no history manager to record into, and the value has already
        // been set.
        if (drawing is null)
        {
            return;
        }

        HistoryManager? historyManager = 
            (HistoryManager?)((NDocument)drawing).GetServiceOfType(typeof(HistoryManager));

        // Nothing is recorded when the service is missing or recording is off.
        if (historyManager is not  { Recorded: true})
            return;

        // Opens a group only when none is already open, so sets made before the posted commit runs
        // join the same group.
        if (!historyManager.StartedGroup)
        {
            historyManager.StartTransaction(new GroupAction("Value changing",drawing));
        }

        historyManager.Record(
            new PropertyChangedAction(
                _propertyElement,
                new StateProperty("Value", oldValue)

                ));

        // The edit is one undo step: its group ends once what the edit set off is done (the element's
        // resize, which it posts), so the next edit is a step of its own.
        SynchronizationContext.Current?.Post(_ => historyManager.Commit(), null);
    }

    public override bool ShouldSerializeValue(object component)
    {
        // Example: Name "Value" looks up a non-public instance method ShouldSerializeValue on the
        // element's runtime type. If there is none, the result is false.
        MethodInfo? method = ComponentType.GetMethod("ShouldSerialize" + Name, BindingFlags.Instance | BindingFlags.NonPublic);
        if (method == null)
            return false;
        try
        {
            return (bool)method.Invoke(_propertyElement, null);
        }
        catch (TargetInvocationException)
        {
            // An exception thrown inside the invoked method is reported as "do not serialize"
            // instead of propagating.
            return false;
        }
    }
}
