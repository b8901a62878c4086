using System.ComponentModel;
using ElreVio.Visualization.Serialization;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;

namespace ElreVio.Visualization.Elements.ElementProperties;

/// <summary>
/// One property of a screen element: its value (a constant or a bound variable), how the property grid
/// shows it, its validator, the events of its changes and of its variable bindings, its snapshot and its
/// compiled binding.
/// </summary>
[Serializable]
public abstract class BasePropertyElement : IElementProperty
{
    protected object _value;
    private object _defaultValue;

    [field: NonSerialized]
    public event EventHandler<ActionEventArgs<object>> ValueChanging;

    [field: NonSerialized]
    public event EventHandler<PropertyValueEventArgs> ValueChanged;

    [field: NonSerialized]
    public event Action<object, IVariableDescriptor> VariableReferenceAdded;

    [field: NonSerialized]
    public event Action<object, IVariableDescriptor> VariableReferenceRemoved;

    protected BasePropertyElement(string name, VariableType typeProperty)
    {
        Name = name;
        TypeProperty = typeProperty;
    }

    protected BasePropertyElement(BasePropertyElement other)
    {
        Name = other.Name;
        DisplayName = other.DisplayName;
        Description = other.Description;
        Category = other.Category;
        IsReadOnly = other.IsReadOnly;
        TypeProperty = other.TypeProperty;
        PropertyValidator = other.PropertyValidator;
        _defaultValue = other._defaultValue;
        _value = other._value;
    }

    protected BasePropertyElement(ElementPropertySnapshot snapshot)
    {
        Name = snapshot.Name;
        DisplayName = snapshot.DisplayName;
        Description = snapshot.Description;
        Category = snapshot.Category;
        IsReadOnly = snapshot.IsReadOnly;
        TypeProperty = snapshot.DataType;
        _defaultValue = snapshot.DefaultValue;
        PropertyValidator = snapshot.Validator != null ? BasePropertyValidator.FromSnapshot(snapshot.Validator) : null;
    }

    [Browsable(false)]
    public string Name { get; set; }

    [Browsable(false)]
    public string DisplayName { get; set; }

    [Browsable(false)]
    public string Description { get; set; }

    [Browsable(false)]
    public string Category { get; set; }

    [Browsable(false)]
    public bool IsReadOnly { get; set; }

    [Browsable(false)]
    public VariableType TypeProperty { get; set; }

    [Browsable(false)]
    public BasePropertyValidator PropertyValidator { get; private set; }

    /// <summary>
    /// The value a new element starts with; set from the catalogue's text, which becomes a number where it reads
    /// as one.
    /// </summary>
    [Browsable(false)]
    public object DefaultValue
    {
        get => _defaultValue;
        set
        {
            _defaultValue = value is string text ? ParseDefault(text) : value;
            _value = _defaultValue;
        }
    }

    public virtual object Value
    {
        get => _value;
        set => SetValue(value, true);
    }

    public void SetValidator(BasePropertyValidator validator)
    {
        PropertyValidator = validator;
    }

    /// <summary>
    /// Sets the value; with notify, ValueChanging may cancel it first and ValueChanged follows. A variable
    /// unbound or bound is told through VariableReferenceRemoved and VariableReferenceAdded.
    /// </summary>
    public bool SetValue(object value, bool notify)
    {
        if (notify)
        {
            var changing = new ActionEventArgs<object>(value);
            ValueChanging?.Invoke(this, changing);
            if (changing.Canceled)
            {
                return false;
            }
        }
        var old = _value;
        _value = value;
        if (!Equals(old, value))
        {
            if (old is IVariableDescriptor oldVariable)
            {
                VariableReferenceRemoved?.Invoke(this, oldVariable);
            }
            if (value is IVariableDescriptor newVariable)
            {
                VariableReferenceAdded?.Invoke(this, newVariable);
            }
        }
        if (notify)
        {
            ValueChanged?.Invoke(this, new PropertyValueEventArgs(value is IVariableDescriptor));
        }
        return true;
    }

    /// <summary>Takes the value without any event (the element's own position written back).</summary>
    public void UpdateCurrentValue(object value)
    {
        _value = value;
    }

    protected virtual bool IsValueDefault() => Equals(Convert.ToString(_value), Convert.ToString(_defaultValue));

    protected ElementPropertySnapshot CreatElementPropertySnapshot() =>
        new(Name, DisplayName, Description, Category, IsReadOnly, TypeProperty, _defaultValue, PropertyValidator?.CreateSnapshot());

    public abstract BaseElementPropertySnapshot CreateSnapshot();

    /// <summary>A saved variable id becomes a placeholder until the variable reference is resolved (else the default value).</summary>
    protected NonResolvedProperty FromVariableUId(Guid variableUId)
    {
        DomainEvents.Raise(new Domain.Events.VariableReferenceNotResolvedEvent(
            variableUId, typeof(BasePropertyElement).GetFieldHandle(nameof(_value)),
            this,
            DefaultValue));
        return new NonResolvedProperty();
    }

    protected virtual PropertyDeserializationValueConverter? DeserializationConverter => null;

    /// <summary>
    /// After a binary load: a bound variable is the project's own again (found by its id, else the empty
    /// variable), and an older value form is converted.
    /// </summary>
    internal void InitializeAfterDeserialized(IHostContract host)
    {
        if (_value is IVariableDescriptor variable)
        {
            _value = variable.IsEmpty ? host.EmptyVariableDescriptor : host.GetVariableDescriptor(variable.UniqueId) ?? host.EmptyVariableDescriptor;
            return;
        }
        var converter = DeserializationConverter;
        if (converter != null)
        {
            _value = converter.Convert(_value);
        }
    }

    /// <summary>After a paste: a bound variable is the one the pasted variable became in this project.</summary>
    internal void InitializeAfterPaste(IHostContract host, Dictionary<Guid, IVariableDescriptor> oldVariableToNew)
    {
        if (_value is IVariableDescriptor variable && oldVariableToNew.TryGetValue(variable.UniqueId, out var newVariable))
        {
            _value = newVariable;
        }
    }

    internal void OnPropertyGetValue(PropertySpecEventArgs e)
    {
        e.Value = e.Property.GetValue(this, null);
    }

    /// <summary>Sets the property's member; a change that did not happen (cancelled or equal) is marked Canceled.</summary>
    internal void OnPropertySetValue(PropertySpecEventArgs e)
    {
        var before = e.Property.GetValue(this, null);
        e.Property.SetValue(this, e.Value, null);
        e.Canceled = Equals(before, e.Property.GetValue(this, null));
    }

    /// <summary>A copy of the property (through the property's own copy constructor), without the event handlers.</summary>
    public object Clone() => Activator.CreateInstance(GetType(), this);

    internal VisualBaseProperty GetBinding(uint id, ISeries200BuilderFacade buildingFacade) => GetBinding(id, _value, TypeProperty, buildingFacade);

    /// <summary>A bound variable compiles to the program's variable, anything else to a constant of the type.</summary>
    internal static VisualBaseProperty GetBinding(uint id, object value, VariableType type, ISeries200BuilderFacade buildingFacade)
    {
        if (value is IVariableDescriptor variable)
        {
            return new VariableProperty(id, buildingFacade.GetVariable(variable.UniqueId));
        }
        return new ConstantProperty(id, value, type);
    }

    /// <summary>The bound variable's value in the simulation (the device's bytes).</summary>
    [Browsable(false)]
    public byte[] ValueSimulator
    {
        get => _valueSimulator ??= new byte[4];
        set => _valueSimulator = value;
    }

    [NonSerialized]
    private byte[] _valueSimulator;

    public override string ToString() => Convert.ToString(_value) ?? string.Empty;

    private object ParseDefault(string text)
    {
        if (TypeProperty == VariableType.Float && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number))
        {
            return number;
        }
        if (bool.TryParse(text, out var logic))
        {
            return logic;
        }
        return int.TryParse(text, out var integer) ? integer : text;
    }
}
