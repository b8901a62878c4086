using System;
using System.Globalization;
using System.Reflection;
using Owen.ExternalInterfaces;
using ExternalResources = Owen.ExternalInterfaces.Properties.Resources;

namespace ElreVio.SymbolScreen.Converters
{
    /// <summary>
    /// Converter enum values between the model properties and parameter objects.
    /// </summary>
    [Serializable]
    internal sealed class EnumValueConverter : ParameterValueBaseConverter
    {
        /// <summary>
        /// Converter enum values between the model properties and parameter objects.
        /// </summary>
        public EnumValueConverter(IParameter parameter, object model, string propertyName) : base(parameter, model, propertyName)
        {
        }

        /// <summary>
        /// Updates the model from the parameter.
        /// </summary>
        /// <param name="error">The outputted error message.</param>
        public override bool UpdateModel(out string error)
        {
            bool result = true;
            error = string.Empty;
            try
            {
                // This lookup is inside the try, so a wrong property name is reported as a read
                // error as well.
                PropertyInfo propertyInfo = _model.GetType().GetProperty(_propertyName);
                // Enum.Parse accepts both the number ("3") and the member name ("Active1Min"). A
                // number with no defined member, such as "9", still parses. Null or empty text
                // throws and is reported.
                object convertedValue = Enum.Parse(propertyInfo.PropertyType, _parameter.Value);
                propertyInfo.SetValue(_model, convertedValue, null);
            }
            catch (Exception e)
            {
                // This uses the same message format as ByteValueConverter, so the presenter can
                // join both kinds.
                error = string.Format(@"<b>{0} {1}.</b> {2}", ExternalResources.ReadFromParameterError, _propertyName, e.Message);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Updates the parameter from the properties of the model.
        /// </summary>
        /// <param name="error">The outputted error message.</param>
        public override bool UpdateParameter(out string error)
        {
            bool result = true;
            error = string.Empty;
            try
            {
                var propertyValue = _model.GetType()
                    .GetProperty(_propertyName)
                    .GetValue(_model, null);
                // The numeric form matches what GetDeviceParameters writes, for example AlwaysOn
                // becomes "5".
                _parameter.Value = Convert.ToUInt32(propertyValue).ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                error = string.Format(@"<b>{0} {1}.</b> {2}", ExternalResources.WriteToParameterError, _propertyName, e.Message);
                result = false;
            }

            return result;
        }
    }
}
