/*
 * Converts property-grid text to an int within the bounds of the property's Int32Range attribute.
 * IntValueValidator does the parsing and the range check. Any exception it throws is stored for
 * the host to collect through Release, and the property's current value is returned, so a failed
 * edit changes nothing.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using ElreVio.InputOutputModule.Validators;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.InputOutputModule
{
	sealed class Int32ValueConverter : TypeConverter, IExceptionInterceptor
    {
        private Exception _exception;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            PropertyDescriptor descriptor = context.PropertyDescriptor;
            Int32RangeAttribute intRange = context.PropertyDescriptor.Attributes[typeof(Int32RangeAttribute)] as Int32RangeAttribute;

            try
            {
                return IntValueValidator.CheckAndReturnResult(value, intRange.MinValue, intRange.MaxValue);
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
