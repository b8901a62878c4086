using System;
using System.Reflection;
using Owen.ExternalInterfaces;
using ExternalResources = Owen.ExternalInterfaces.Properties.Resources;

namespace ElreVio.SymbolScreen.Converters
{
    /// <summary>
    /// Converter byte values between the model properties and parameter objects.
    /// </summary>
    [Serializable]
    internal sealed class ByteValueConverter : ParameterValueBaseConverter
    {
        /// <summary>
        /// Converter byte values between the model properties and parameter objects.
        /// </summary>
        public ByteValueConverter(IParameter parameter, object model, string propertyName) : base(parameter, model, propertyName)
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
            // A wrong property name yields null here. The SetValue call below then fails inside
            // the try and is reported like a bad value.
            PropertyInfo propertyInfo = _model.GetType().GetProperty(_propertyName);
            try
            {
                // Non-numeric text throws FormatException, and values outside 0 to 255 such as
                // "256" or "-1" throw OverflowException. Both are reported below.
                byte convertedValue = Convert.ToByte(_parameter.Value);
                // This relies on reflection widening the boxed byte to the int property.
                propertyInfo.SetValue(_model, convertedValue, null);
            }
            catch (Exception e)
            {
                // The message starts with bold markup, and the presenter joins these messages one
                // per line.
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
                // The int is written unchanged, so unlike GetDeviceParameters there is no byte
                // wrap: 300 stays "300".
                _parameter.Value = propertyValue.ToString();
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
