/*
 * Converts between a device parameter's value and a boolean property on a model object, which is
 * found by name through reflection. UpdateModel reads the parameter, treats any nonzero number as
 * true and applies the invert flag. UpdateParameter reads the property, applies the same flag and
 * writes "1" or "0". Both methods catch every exception and return false, with an error text that
 * starts with a bold HTML fragment.
 */
using System;
using System.Reflection;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Properties;

namespace ElreVio.InterfaceRs485.Converters
{
    [Serializable]
    sealed class BooleanValueConverter : ParameterValueBaseConverter
    {
        /// <summary>
        /// When true, both directions flip the value, so a parameter value of 0 shows as true on
        /// the model.
        /// </summary>
        private bool _invertValue;

        internal bool InvertValue
        {
            get { return _invertValue; }
            set { _invertValue = value; }
        }

        public BooleanValueConverter(IParameter parameter, object model, string propertyName)
            : base(parameter, model, propertyName)
        {
        }

        public override bool UpdateModel(out string error)
        {
            bool result = true;
            error = string.Empty;
            // GetProperty returns null for a missing property, and the SetValue call inside the
            // try then throws, so the failure still comes back as an error text.
            PropertyInfo pi = _model.GetType().GetProperty(_propertyName);
            try
            {
                // Example: a value of 2 gives true, and with _invertValue set the XOR turns it
                // into false. A negative or non-numeric value makes Convert.ToUInt32 throw, which
                // lands in the catch below.
                bool value = (Convert.ToUInt32(_parameter.Value) != 0) ^ _invertValue;
                pi.SetValue(_model, value, null);
            }
            catch (Exception ex)
            {
                error = $"<b>{Resources.ReadFromParameterError} {_propertyName}.</b> {ex.Message}";
                result = false;
            }
            return result;
        }

        public override bool UpdateParameter(out string error)
        {
            bool result = true;
            error = string.Empty;
            try
            {
                // The inversion is applied as in UpdateModel, so a value read and written back keeps
                // its meaning.
                bool value = Convert.ToBoolean(_model.GetType().GetProperty(_propertyName).GetValue(_model, null)) ^ _invertValue;
                _parameter.Value = value ? "1" : "0";
            }
            catch (Exception ex)
            {
                error = $"<b>{Resources.WriteToParameterError} {_propertyName}.</b> {ex.Message}";
                result = false;
            }
            return result;
        }
    }
}
