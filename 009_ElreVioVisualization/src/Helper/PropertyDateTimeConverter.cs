/*
 * Shows a control element's "Variable" date-time property as text in a property grid. A bound
 * variable descriptor is shown by its own text; otherwise the date is formatted with the
 * property's DisplayFormat. Errors are held for a later Release call instead of being thrown.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using ElreVio.Visualization.Elements.ElementProperties;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Helper {
  internal sealed class PropertyDateTimeConverter : TypeConverter, IExceptionInterceptor {
    private Exception _exception;

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      try {
        // The context instance must be a ControlElement whose "Variable" property is a
        // PropertyDateTime; otherwise the cast throws into the catch below.
        ControlElement controlElement = (ControlElement)context.Instance;
        PropertyDateTime presenterProperty = (PropertyDateTime)controlElement.GetProperty("Variable");
        var date = presenterProperty.DateTime;
        string dateFormat = presenterProperty.DisplayFormat;
        if (destinationType == typeof(string)) {
          var resultVariable = presenterProperty.Value;

          // When the value is a variable reference, its text is shown instead of the stored date.
          if (resultVariable is IVariableDescriptor) return resultVariable.ToString();

          return date.ToString(dateFormat);
        }
      }
      catch (Exception exception) {
        // The exception is kept rather than thrown, and control falls through to the base
        // conversion.
        _exception = exception;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public Exception Release() {
      // Returns the held exception and clears it atomically, so each error is handed out once.
      return Interlocked.Exchange(ref _exception, null);
    }
  }
}
