/*
 * Exposes one property of a parameter view model to property-grid style editors through
 * reflection, always reading and writing the view model it was built for and ignoring the
 * component argument. Reset and serialization both compare the current value with the default
 * captured at construction. Setter failures go to the error publisher instead of propagating.
 */
namespace UniversalInputOutputModule.Helper;

using System;
using System.ComponentModel;
using System.Reflection;

using Owen.General;
using Owen.General.Interfaces;

using ViewModels;

internal sealed class ParameterPropertyDescriptor : PropertyDescriptor
{
    private readonly ParameterViewModel _parameterViewModel;
    private readonly PropertyInfo _propertyInfo;
    private readonly IDataErrorPublisher _errorProvider;
    private readonly object _defaultValue;

    public ParameterPropertyDescriptor(ParameterViewModel parameterViewModel, PropertyInfo propertyInfo, Attribute[] attrs,
                                       IDataErrorPublisher errorProvider) : base(propertyInfo.Name, attrs)
    {
        _parameterViewModel = parameterViewModel;
        _propertyInfo = propertyInfo;
        _errorProvider = errorProvider;
        // The default is read once here, so later changes to the view model's DefaultValue do not
        // affect reset.
        _defaultValue = parameterViewModel.DefaultValue;
    }

    public override bool CanResetValue(object component)
    {
        // object.Equals handles nulls, so a null value with a null default counts as not
        // resettable.
        return !object.Equals(_propertyInfo.GetValue(_parameterViewModel), _defaultValue);
    }

    public override object GetValue(object component)
    {
        return _propertyInfo.GetValue(_parameterViewModel);
    }

    public override void ResetValue(object component)
    {
        _propertyInfo.SetValue(_parameterViewModel, _defaultValue);
    }

    public override void SetValue(object component, object value)
    {
        try
        {
            _propertyInfo.SetValue(_parameterViewModel, value);
        }
        catch (TargetInvocationException exc)
        {
            // A throwing property setter arrives wrapped in TargetInvocationException; the
            // innermost exception's message is published and the exception is swallowed.
            _errorProvider.Publish(exc.GetBaseInnerException().Message);
        }
    }

    public override bool ShouldSerializeValue(object component)
    {
        return CanResetValue(component);
    }

    public override Type ComponentType => _parameterViewModel
       .GetType();

    public override bool IsReadOnly => Attributes.Matches(ReadOnlyAttribute.Yes);

    public override Type PropertyType => _propertyInfo.PropertyType;

    /// <summary>
    /// The result is always a StringConverter: the view model's own converter when it is one,
    /// otherwise a fresh instance.
    /// </summary>
    public override TypeConverter Converter => _parameterViewModel.TypeConverter is StringConverter ? _parameterViewModel.TypeConverter : new StringConverter();
}
