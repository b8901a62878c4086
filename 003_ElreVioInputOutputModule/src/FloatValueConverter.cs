/*
 * Three property-grid converters parse edited text to float and check it against limits, and all
 * three recover from errors the same way. On a parse or range failure the exception is kept in a
 * field instead of thrown, and the property's current value is returned, so the edit has no
 * effect. Through IExceptionInterceptor the host later calls Release to take and clear that
 * exception. FloatValueConverter takes its limits from a FloatRange attribute, and the low and
 * high limit converters bound each other using the other limit of the same AnaloqueInputProperties
 * object.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using ElreVio.InputOutputModule.Properties;
using ElreVio.InputOutputModule.Validators;
using AnaloqueInputProperties = ElreVio.InputOutputModule.ElementProperties.AnaloqueInputProperties;

namespace ElreVio.InputOutputModule
{
	sealed class FloatValueConverter : TypeConverter, global::Owen.ExternalInterfaces.Interfaces.IExceptionInterceptor
    {
        /// <summary>
        /// Holds only the latest failure, so a second failure before Release replaces the first.
        /// </summary>
        private Exception _exception;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            PropertyDescriptor descriptor = context.PropertyDescriptor;
            FloatRangeAttribute floatRange = descriptor.Attributes[typeof(FloatRangeAttribute)] as FloatRangeAttribute;

            try
            {
                // Commas become dots and the parse is culture-invariant, so "1,5" and "1.5" both
                // give 1.5. NumberStyles.Any also allows group separators: "1,000" becomes "1.000"
                // and parses as 1.
                float result = float.Parse(value.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                FloatValueValidator.Check(result, floatRange.MinValue, floatRange.MaxValue);
                return result;

            }
            catch (FormatException)
            {
                // Any FormatException, whether from parsing or from the validator, is replaced by
                // a resource-formatted message filled with the minimum and the maximum.
                _exception = new FormatException(string.Format(Resources.String27, floatRange.MinValue, floatRange.MaxValue));
            }
            catch (Exception ex)
            {
                _exception = ex;
            }

            return descriptor.GetValue(context.Instance);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        /// <summary>
        /// Interlocked.Exchange returns the stored exception and clears it in one atomic step, so
        /// each failure is handed out once. A null result means no error is pending.
        /// </summary>
        public Exception Release() => Interlocked.Exchange(ref _exception, null);
    }

    sealed class LowLimitConverter : TypeConverter, global::Owen.ExternalInterfaces.Interfaces.IExceptionInterceptor
    {
        private Exception _exception;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            PropertyDescriptor descriptor = context.PropertyDescriptor;
            // The edited object must be AnaloqueInputProperties. For example, with HighLimit 100,
            // an entry of 150 is checked against the range from float.MinValue to 100.
            AnaloqueInputProperties analogueInputProperties = (AnaloqueInputProperties)context.Instance;

            try
            {
                float result = float.Parse(value.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                FloatValueValidator.Check(result, float.MinValue, analogueInputProperties.HighLimit);
                return result;
            }
            catch (FormatException)
            {
                _exception = new FormatException(string.Format(Resources.String27, float.MinValue, analogueInputProperties.HighLimit));
            }
            catch (Exception ex)
            {
                _exception = ex;
            }

            return descriptor.GetValue(context.Instance);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public Exception Release() => Interlocked.Exchange(ref _exception, null);
    }
    sealed class HighLimitConverter : TypeConverter, global::Owen.ExternalInterfaces.Interfaces.IExceptionInterceptor
    {
        private Exception _exception;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            PropertyDescriptor descriptor = context.PropertyDescriptor;
            AnaloqueInputProperties analogueInputProperties = (AnaloqueInputProperties)context.Instance;

            try
            {
                float result = float.Parse(value.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                // This mirrors LowLimitConverter: the new high limit is checked against the range
                // from the current LowLimit up to float.MaxValue.
                FloatValueValidator.Check(result, analogueInputProperties.LowLimit, float.MaxValue);
                return result;
            }
            catch (FormatException)
            {
                _exception = new FormatException(string.Format(Resources.String27, analogueInputProperties.LowLimit, float.MaxValue));
            }
            catch (Exception ex)
            {
                _exception = ex;
            }

            return descriptor.GetValue(context.Instance);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public Exception Release() => Interlocked.Exchange(ref _exception, null);
    }
}
