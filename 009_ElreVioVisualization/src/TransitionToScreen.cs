/*
 * Models one transition from a screen to a destination screen, fired by a condition. It holds two
 * property elements (destination and condition), a diagram connector shape, a direction, an event
 * type and a fixed id. An instance is built either from property elements or from a snapshot. The
 * snapshot path leaves the destination to be filled in later through a domain event. After
 * deserialization or paste, the Initialize methods must be called to reattach the host, restore
 * the fixed property names, hook the value-changed handler and re-register variable references. At
 * build time the two GetBinding methods turn the destination and the condition into relay
 * bindings. TransitionToScreenSnapshot is the immutable saved form that CreateSnapshot produces
 * and the snapshot constructor reads.
 */
using ElreVio.Visualization.Elements.Elements.Transitions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using ElreVio.Visualization.Domain.Events;
using ElreVio.Visualization.Elements.Elements.Transitions;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Elements.Transitions;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Properties;
using Nevron.Collections;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.GraphicsCore;
using Owen.ExternalInterfaces;
using Owen.General;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Exceptions;
using Owen.ProgrammableRelay.Interfaces;

namespace ElreVio.Visualization;

[Serializable]
public sealed class TransitionToScreen : ICloneable, IVariableDescriptorContainer
{
    /// <summary>
    /// These names are applied to the two properties after every construction or initialization.
    /// SetVariableDescriptor dispatches on them, and they are passed to the reference factory.
    /// </summary>
    internal const string PropertyNumberScreenName = "NumberScreen";
    internal const string PropertyConditionName = "Condition";
    /// <summary>
    /// Handlers are not serialized, so subscribers must attach again after the object is
    /// deserialized.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler NumberScreenChanged;
    [field: NonSerialized]
    public event EventHandler TransitionChanged;

    private TypeEvents eventType;
    private NShape _connector;
    private TransitionDirection _direction;
    private readonly BasePropertyElement _numberScreen;
    private readonly BasePropertyElement _condition;
    private readonly ListTransitions _parentListTransitions;
    private readonly Guid _uniqueId;

    internal Guid UniqueId => _uniqueId;

    internal ListTransitions ParentListTransitions => _parentListTransitions;

    public BasePropertyElement NumberScreen => _numberScreen;

    public BasePropertyElement Condition => _condition;

    internal TransitionDirection Direction
    {
        get => _direction;
        set => _direction = value;
    }

    internal NShape Connector
    {
        get => _connector;
        set => _connector = value;
    }

    internal TypeEvents EventType
    {
        get => eventType;
        set
        {
            // Setting the same value again raises no TransitionChanged.
            if (eventType == value)
                return;
            eventType = value;
            FireTransitionChanged();
        }
    }

    public TransitionToScreen(BasePropertyElement numberScreen, BasePropertyElement condition,
        ListTransitions parentListTransitions)
    {
        // The destination must be a PropertyValue and the condition a PropertyListString. Anything
        // else throws ArgumentException before any field is set.
        if (!(numberScreen is PropertyValue))
            throw new ArgumentException(nameof(numberScreen));
        if (!(condition is PropertyListString))
            throw new ArgumentException(nameof(condition));
        _numberScreen = numberScreen;
        _numberScreen.Name = PropertyNumberScreenName;
        _condition = condition;
        _condition.Name = PropertyConditionName;
        _parentListTransitions = parentListTransitions;
        // The destination starts as the empty screen, so a new transition reports IsEmpty until a
        // screen is picked.
        _numberScreen.DefaultValue = ScreenDevice.Empty;
        _numberScreen.Value = ScreenDevice.Empty;
        _uniqueId = Guid.NewGuid();
        numberScreen.ValueChanged += OnNumberScreenValueChanged;
    }

    public TransitionToScreen(TransitionToScreenSnapshot snapshot, ListTransitions parentListTransitions)
    {
        _uniqueId = snapshot.UniqueId;
        eventType = snapshot.EventType;
        _direction = snapshot.Direction;
        // A destination screen is not resolved here. A placeholder is stored and a discovery event
        // is raised so a handler can fill _numberScreen by field handle once the screen exists.
        // With an empty Guid, _numberScreen holds the empty screen, so IsEmpty is true.
        if (!Equals(snapshot.DestinationScreen, Guid.Empty))
        {
            _numberScreen = new NonResolvedProperty();
            DomainEvents.Raise(new ScreenDeviceDiscoveredEvent(snapshot.DestinationScreen,
                ExtensionMethods.GetFieldHandle(typeof(TransitionToScreen), nameof(_numberScreen)), this));
        }
        else
        {
            _numberScreen = new PropertyValue(PropertyNumberScreenName, VariableType.UInt32) { DefaultValue = ScreenDevice.Empty };
        }

        // The condition list is built from every TypeEvents member, keyed by Item2 converted to
        // UInt16, with the saved condition value as its value. Two members with the same key would
        // make ToDictionary throw.
        _condition = PropertyListString.ByTransitionCondition(Owen.General.ExtensionMethods.GetValuesFromEnum<TypeEvents>()
            .ToDictionary(item => Convert.ToUInt16(item.Item2), item => item.Item1), VariableType.UInt16,
            snapshot.ConditionValue);
        _parentListTransitions = parentListTransitions;
        _connector = snapshot.ConnectorSnapshot.FromSnapshot();
    }

    public TransitionToScreenSnapshot CreateSnapshot()
    {
        // The connector must be an NGroup that contains exactly one NStep3Connector. If there are
        // none or more than one, InvalidOperationException is thrown.
        if (!(_connector is NGroup connectorGroup && connectorGroup.Shapes.Nodes.OfType<NStep3Connector>()
                         .SingleOrDefault() is { } connector))
            throw new InvalidOperationException();
        var connectorSnapshot = new ConnectorSnapshot(connector.UniqueId, connector.Name,
            connector.MiddleControlPointOffset, connector.FromShape.UniqueId, connector.ToShape.UniqueId,
            _direction, connector.Points);
        // A destination that is not a ScreenDevice, for example a variable binding, is saved as
        // Guid.Empty. The snapshot constructor then reads it back as an empty screen.
        return new TransitionToScreenSnapshot(_uniqueId, eventType, connectorSnapshot,
            _direction,
            (_numberScreen.Value as ScreenDevice)?.UniqueId ?? Guid.Empty,
            _condition.Value);
    }

    /// <summary>
    /// Call this after deserialization, before the properties are used. Removing the handler before
    /// adding it keeps a single subscription even if it was already attached.
    /// </summary>
    internal void InitializeAfterDeserialized(IHostContract host,
        TransitionVariableReferenceFactory referenceFactory)
    {
        _numberScreen.InitializeAfterDeserialized(host);
        _numberScreen.Name = PropertyNumberScreenName;
        _condition.InitializeAfterDeserialized(host);
        _condition.Name = PropertyConditionName;
        // The list's trailing transition is built new, with the handler already attached.
        _numberScreen.ValueChanged -= OnNumberScreenValueChanged;
        _numberScreen.ValueChanged += OnNumberScreenValueChanged;
        // Registers this transition as a reader of any variable bound to either property, under
        // that property's name.
        RestoreVariableReference(_numberScreen, referenceFactory);
        RestoreVariableReference(_condition, referenceFactory);
    }

    /// <summary>
    /// Like the deserialization path, but variable ids are remapped through oldVariablesToNew.
    /// Variable references are not re-registered here.
    /// </summary>
    internal void InitializeAfterPaste(IHostContract host,
        Dictionary<Guid, IVariableDescriptor> oldVariablesToNew)
    {
        _numberScreen.InitializeAfterPaste(host, oldVariablesToNew);
        _numberScreen.Name = PropertyNumberScreenName;
        _condition.InitializeAfterPaste(host, oldVariablesToNew);
        _condition.Name = PropertyConditionName;
        _numberScreen.ValueChanged += OnNumberScreenValueChanged;
    }

    public bool IsEmpty()
    {
        return _numberScreen.Value == ScreenDevice.Empty;
    }

    private void RestoreVariableReference(BasePropertyElement property,
        TransitionVariableReferenceFactory referenceFactory)
    {
        if (!(property.Value is IVariableDescriptor variableDescriptor))
            return;
        // The factory ties the reference to this transition and the property name.
        // GetBindingToScreen later looks that reference up by target.
        variableDescriptor.AddVariableReference(referenceFactory.Create(this, property.Name));
    }

    private void FireTransitionChanged()
    {
        TransitionChanged?.Invoke(this, EventArgs.Empty);
    }

    private void FireNumberScreenChanged()
    {
        NumberScreenChanged?.Invoke(this, EventArgs.Empty);
    }

    internal Owen.ProgrammableRelay.VisualStructures.VisualBaseProperty GetBindingToScreen(
        ISeries200BuilderFacade buildingFacade, Func<ScreenDevice, int> getScreenNumber)
    {
        // A variable binding is passed through as a variable. Otherwise the ScreenDevice is turned
        // into a screen number by the caller's callback.
        var value = _numberScreen.Value;
        if (value is IVariableDescriptor variableDescriptor)
        {
            // A variable whose type differs from the destination property's type is reported with
            // this transition's own reference. If no such reference exists,
            // InvalidOperationException is thrown.
            if (variableDescriptor.TypeVariable != _numberScreen.TypeProperty)
                throw new InvalidReferenceException(
                    variableDescriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException(),
                    variableDescriptor);
            return _numberScreen.GetBinding(32, buildingFacade);
        }

        var device = value as ScreenDevice;
        var numScreen = getScreenNumber(device);
        // A negative number from the callback means the screen has no number, and building stops
        // with ArgumentOutOfRangeException.
        if (numScreen < 0)
            throw new ArgumentOutOfRangeException(string.Format(Resources.ScreenNotDefined, device));
        return BasePropertyElement.GetBinding(32, numScreen, _numberScreen.TypeProperty, buildingFacade);
    }

    internal Owen.ProgrammableRelay.VisualStructures.VisualBaseProperty GetBindingToCondition(
        ISeries200BuilderFacade buildingFacade)
    {
        var value = _condition.Value;
        // A condition is either a variable with a non-empty id or a ButtonEvent, whose Id is bound
        // directly. Every other case, including an ArgumentException from the binding, ends as a
        // VisualizationCompilationException with the same message.
        switch (value)
        {
            case IVariableDescriptor variableDescriptor:
            {
                var guid = variableDescriptor.UniqueId;
                if (guid.Equals(Guid.Empty))
                    throw new VisualizationCompilationException(
                        string.Format(Resources.TransitionFromScreenToScreenConditionIsNotDetermined,
                            ParentListTransitions.Owner, this));
                try
                {
                    return _condition.GetBinding(33, buildingFacade);
                }
                catch (ArgumentException ex)
                {
                    throw new VisualizationCompilationException(
                        string.Format(Resources.TransitionFromScreenToScreenConditionIsNotDetermined,
                            ParentListTransitions.Owner, this), ex);
                }
            }
            case ButtonEvent buttonEvent:
                return BasePropertyElement.GetBinding(33, buttonEvent.Id, _condition.TypeProperty, buildingFacade);
            default:
                throw new VisualizationCompilationException(
                    string.Format(Resources.TransitionFromScreenToScreenConditionIsNotDetermined,
                        ParentListTransitions.Owner, this));
        }
    }

    public override string ToString()
    {
        return _numberScreen.Value.ToString();
    }

    /// <summary>
    /// Re-applies the connector's image style after deserialization. It expects the first child to
    /// be a shape collection whose second child is a rectangle, and any other layout is left
    /// untouched without an error.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
        if (_connector?.Children() is not { Count: > 0 })
            return;
        if (_connector.Children()[0] is not NShapeCollection connectorModel)
            return;

        NNodeList children = ((NDiagramElementCollection)connectorModel).Children();
        if (children == null || ((NList)children).Count < 2)
            return;

        if (children[1] is not NRectangleShape NvRectangle)
            return;
        NStyle style = new NStyle()
        {
            StrokeStyle = new NStrokeStyle(KnownArgbColorValue.Transparent),
            FillStyle = new NImageFillStyle(Resources.Screens_32)
            {
                TextureMappingStyle = { MapLayout = MapLayout.Tiled }
            }
        };
        NvRectangle.Style = style;
    }

    public object Clone()
    {
        return this;
    }

    /// <summary>
    /// Yields at most two descriptors, the destination first and then the condition.
    /// </summary>
    public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
    {
        if (_numberScreen.Value is IVariableDescriptor screenNumberVariable)
            yield return screenNumberVariable;
        if (_condition.Value is IVariableDescriptor conditionVariable)
            yield return conditionVariable;
    }

    /// <summary>
    /// Only the two property names above are accepted. Any other name throws NotSupportedException.
    /// </summary>
    public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
    {
        switch (propertyName)
        {
            case PropertyNumberScreenName:
                _numberScreen.Value = variableDescriptor;
                break;
            case PropertyConditionName:
                _condition.Value = variableDescriptor;
                break;
            default:
                throw new NotSupportedException();
        }
    }

    private void OnNumberScreenValueChanged(object sender, PropertyValueEventArgs e)
    {
        FireNumberScreenChanged();
    }
}

public sealed class TransitionToScreenSnapshot
{
    public Guid UniqueId { get; }
    public TypeEvents EventType { get; }
    public ConnectorSnapshot ConnectorSnapshot { get; }
    public TransitionDirection Direction { get; }
    /// <summary>
    /// Id of the transition, kept when the transition is rebuilt. It cannot be empty.
    /// </summary>
    public Guid DestinationScreen { get; }
    public object ConditionValue { get; }

    /// <summary>
    /// Only the id is checked. An empty Guid throws ArgumentNullException, and the other arguments
    /// are stored as given.
    /// </summary>
    public TransitionToScreenSnapshot(Guid uniqueId, TypeEvents eventType, ConnectorSnapshot connector,
        TransitionDirection direction, Guid destinationScreen, object conditionValue)
    {
        if (uniqueId == Guid.Empty)
            throw new ArgumentNullException(nameof(uniqueId));
        UniqueId = uniqueId;
        EventType = eventType;
        ConnectorSnapshot = connector;
        Direction = direction;
        DestinationScreen = destinationScreen;
        ConditionValue = conditionValue;
    }
}
