/*
 * Maps a stop-bits parameter to the Rs485StopBitsCount property and back through reflection.
 * Failures are reported through the error out value with a false result.
 */
using System;
using System.Globalization;
using Owen.ExternalInterfaces;

namespace ElreVio.InterfaceRs485.Converters;

[Serializable]
internal sealed class StopBitConverter : ParameterValueBaseConverter
{
	public StopBitConverter(IParameter parameter, object model, string propertyName) : base(parameter, model, propertyName)
	{
	}

	public override bool UpdateModel(out string error)
	{
		error = string.Empty;
		var propertyInfo = _model.GetType().GetProperty(_propertyName);
		try
		{
			var value = Convert.ToInt32(_parameter.Value);
			// Any number except 2 becomes 0, which is Bits_1. For example, "2" gives Bits_2, while
			// "1" or "7" give Bits_1. Non-numeric text throws and is reported.
			if (value != 2) value = 0;
			if (!Enum.IsDefined(typeof(Rs485StopBitsCount), value)) throw new ArgumentException(string.Format(Properties.Resources.String11, value));
			propertyInfo.SetValue(_model, (Rs485StopBitsCount)value);
			return true;
		}
		catch (Exception ex)
		{
			error = $"<b>{Owen.ExternalInterfaces.Properties.Resources.ReadFromParameterError} {_propertyName}.</b><br/>{ex.Message}";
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
			// Writes the enum's numeric value, so Bits_1 is written as 0, not 1.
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
