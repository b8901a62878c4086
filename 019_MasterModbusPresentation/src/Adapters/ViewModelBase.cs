using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// What the view models share: properties that tell their binders of a change, and an error message per
/// property, which a bound error provider reads (IDataErrorInfo).
/// </summary>
public abstract class ViewModelBase : INotifyPropertyChanged, IDataErrorInfo
{
    private readonly Dictionary<string, object> _values = new();
    private readonly Dictionary<string, string> _errors = new();

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// All error messages, one per line; empty when there is none.
    /// </summary>
    public string Error => string.Join(Environment.NewLine, _errors.Values);

    public string this[string columnName] => _errors.TryGetValue(columnName, out var error) ? error : string.Empty;

    public void SetErrorMessage(string propertyName, string message)
    {
        _errors[propertyName] = message;
        OnPropertyChanged(propertyName);
    }

    public void RemoveErrorMessage(string propertyName)
    {
        if (_errors.Remove(propertyName))
        {
            OnPropertyChanged(propertyName);
        }
    }

    protected T Get<T>([CallerMemberName] string propertyName = null) =>
        _values.TryGetValue(propertyName, out var value) ? (T)value : default;

    protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
    {
        if (_values.ContainsKey(propertyName) && Equals(_values[propertyName], value))
        {
            return;
        }

        _values[propertyName] = value;
        OnPropertyChanged(propertyName);
    }

    /// <summary>
    /// An empty name tells the binders that every property may have changed.
    /// </summary>
    protected void OnPropertyChanged(string propertyName) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
