/*
 * Holds the current and default value of one described parameter. It raises a cancellable change
 * event on each assignment and converts to and from a snapshot.
 */
namespace UniversalInputOutputModule.Models;

using System;

using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

[Serializable]
internal sealed class ParameterModel : IParameterModel
{
    private readonly ParameterDescription _parameterDescription;
    private object _parameterValue;
    private object _defaultValue;

    /// <summary>
    /// Not serialized, so handlers are lost on serialization and must be attached again.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<ValueChangedEventArgs> ValueChanged;

    public string Name => _parameterDescription.Name;

    public object ParameterValue
    {
        get => _parameterValue;
        set
        {
            object oldValue = _parameterValue;
            _parameterValue = value;

            ValueChangedEventArgs args = new (oldValue, value);
            try
            {
                // The event fires on every assignment, even when the new value equals the old one.
                ValueChanged?.Invoke(this, args);
            }
            catch (Exception)
            {
                // A handler rejects a change by setting Canceled and throwing; only then is the
                // old value restored, and the exception propagates in both cases.
                if (args.Canceled)
                {
                    _parameterValue = oldValue;
                }

                throw;
            }
        }
    }

    public int ParameterId => GetHashCode();

    internal object DefaultValue
    {
        get => _defaultValue;
        set => _defaultValue = value;
    }

    internal ParameterDescription ParameterDescriptor => _parameterDescription;

    public ParameterModel(ParameterDescription parameterDescription)
    {
        _parameterDescription = parameterDescription;
    }

    public ParameterModel(ParameterModelSnapshot snapshot)
    {
        _defaultValue = snapshot.DefaultValue;
        _parameterValue = snapshot.ParameterValue;
        _parameterDescription = snapshot.Description;
    }

    public ParameterModelSnapshot CreateSnapshot()
    {
        return new ParameterModelSnapshot(_parameterValue, _defaultValue, _parameterDescription);
    }

    public override int GetHashCode()
    {
        // Identity depends only on Name and Index. An Index of -1 contributes 0, so the id is then
        // the name's hash times 397.
        return (Name.GetHashCode() * 397) ^ (ParameterDescriptor.Index == -1 ? 0 : ParameterDescriptor.Index.GetHashCode());
    }
}
