/*
 * Holds a property whose meaningful content is a variable reference chosen with
 * PropertyVariableEditor. CreateSnapshot keeps only the variable's unique id plus a flag saying
 * whether one was set. Any non-variable value is not carried into the snapshot. Restoring resolves
 * the id through FromVariableUId, or falls back to DefaultValue when the id is empty.
 */
using System.ComponentModel;
using System.Drawing.Design;

using ElreVio.Visualization.Domain.Events;
using ElreVio.Visualization.Helper;

using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;

[Serializable]
internal  sealed class PropertyVariable : BasePropertyElement
{
    [Editor(typeof(PropertyVariableEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PropertyVariableConverter))]
    public override object Value
    {
        get { return _value; }
        set
        {
            if (Equals(_value, value))
                return;
            SetValue(value, true);
        }
    }

    /// <summary>
    /// The descriptor finds this by reflection. IsValueDefault itself lives in the base class.
    /// </summary>
    private bool ShouldSerializeValue() => !IsValueDefault();

    public PropertyVariable(string name, VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyVariable(BasePropertyElement other) : base(other)
    {
    }

    public PropertyVariable(PropertyVariableSnapshot snapshot) : base(snapshot.ElementPropertySnapshot)
    {
        // A literal value is never restored from the snapshot. Without an id the property returns
        // to its default.
        _value = snapshot.PropertyValue.IsVariableReferenceDefined()
             ? FromVariableUId(snapshot.PropertyValue.VariableId)
             : DefaultValue;
    }

    public override BaseElementPropertySnapshot CreateSnapshot()
    {
        bool isVar;
        Guid id;

        // Only an IVariableDescriptor contributes an id. Any other value, including null, gives
        // (false, Guid.Empty).
        if (_value is IVariableDescriptor descriptor)
        {
            isVar = true;
            id = descriptor.UniqueId;
        }
        else
        {
            isVar = false;
            id = Guid.Empty;
        }
        
        return new PropertyVariableSnapshot(
            CreatElementPropertySnapshot(),
            new PropertyValueObject<bool>(isVar, id)
            );
    }
}
