/*
 * Syncs an enum property, found by name through reflection, with a string parameter. Reading
 * parses the parameter text as the property's enum type, and writing stores the enum's numeric
 * value as an invariant-culture string. Any exception is caught and reported as a formatted
 * message with a false result.
 */
using System;
using System.Globalization;
using Owen.ExternalInterfaces;

namespace ElreVio.InterfaceRs485.Converters;

[Serializable]
internal sealed class EnumValueConverter : ParameterValueBaseConverter
{
	public EnumValueConverter(IParameter parameter, object model, string propertyName) : base(parameter, model, propertyName)
	{
	}

	public override bool UpdateModel(out string error)
	{
		var result = true;
		error = string.Empty;
		try
		{
			var propertyInfo = _model.GetType().GetProperty(_propertyName);
			// Enum.Parse accepts either a member name or a number, so both forms of parameter text
			// are read.
			propertyInfo.SetValue(_model, Enum.Parse(propertyInfo.PropertyType, _parameter.Value), null);
		}
		catch (Exception ex)
		{
			error = $"<b>{Owen.ExternalInterfaces.Properties.Resources.ReadFromParameterError} {_propertyName}.</b> {ex.Message}";
			result = false;
		}

		return result;
	}

	public override bool UpdateParameter(out string error)
	{
		var result = true;
		error = string.Empty;
		try
		{
			var value = _model.GetType().GetProperty(_propertyName).GetValue(_model, null);
			_parameter.Value = Convert.ToUInt32(value).ToString(CultureInfo.InvariantCulture);
		}
		catch (Exception ex)
		{
			error = $"<b>{Owen.ExternalInterfaces.Properties.Resources.WriteToParameterError} {_propertyName}.</b> {ex.Message}";
			result = false;
		}
		return result;
	}
}
