/*
 * Copies a uint property, found by name through reflection, to and from a string parameter. Any
 * exception returns false with a formatted message.
 */
using System;
using Owen.ExternalInterfaces;

namespace ElreVio.InterfaceRs485.Converters;

[Serializable]
internal sealed class UIntValueConverter : ParameterValueBaseConverter
{
	public UIntValueConverter(IParameter parameter, object model, string propertyName) : base(parameter, model, propertyName)
	{
	}

	public override bool UpdateModel(out string error)
	{
		error = string.Empty;
		var pInfo = _model.GetType().GetProperty(_propertyName);
		try
		{
			// Negative or too-large text throws OverflowException, and empty or non-numeric text
			// throws FormatException. Both are caught and reported through error.
			var value = Convert.ToUInt32(_parameter.Value);
			pInfo.SetValue(_model, value);
			return true;
		}
		catch (Exception ex)
		{
			error = $"<b>{Owen.ExternalInterfaces.Properties.Resources.ReadFromParameterError} {_propertyName}.</b> {ex.Message}";
		}
		return false;
	}

	public override bool UpdateParameter(out string error)
	{
		var result = true;
		error = string.Empty;
		try
		{
			var value = _model.GetType().GetProperty(_propertyName).GetValue(_model, null);
			_parameter.Value = value.ToString();
		}
		catch (Exception ex)
		{
			error = $"<b>{Owen.ExternalInterfaces.Properties.Resources.WriteToParameterError} {_propertyName}.</b> {ex.Message}";
			result = false;
		}
		return result;
	}
}
