/*
 * Lets a property grid expand a control element's "Variable" string list. Each dictionary entry
 * becomes a read-only child row named by its numeric key, while the collapsed row always shows a
 * fixed resource text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Properties;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization.Helper {
  internal sealed class PropertyListStringConverter : TypeConverter, IExceptionInterceptor {
    private Exception _exception;
    /// <summary>
    /// Returning true makes the grid call GetProperties and show the value as an expandable node.
    /// </summary>
    public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
      return true;
    }

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
      List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();

      // The context instance must be a ControlElement whose "Variable" property is a
      // PropertyListString; otherwise the cast throws.
      ControlElement controlElement = (ControlElement)context.Instance;
      PropertyListString presenterProperty = (PropertyListString)controlElement.GetProperty("Variable");
      Dictionary<UInt16, string> dictPropertyes = presenterProperty.StringList;
      Attribute[] newAttributes = {new ReadOnlyAttribute(true)};
      //сформировали в PropertyDescriptor все элементы словаря для их отображения в PropertyGrid
      foreach (UInt16 i in dictPropertyes.Keys) {
        // Keys are written in invariant culture, so key 5 becomes a row named "5" whose value is
        // the dictionary string; rows follow the dictionary's enumeration order.
        descriptors.Add(new DictElementPropertyDescriptor(i.ToString(CultureInfo.InvariantCulture), dictPropertyes[i], newAttributes));
      }
      // The true argument makes the returned collection read-only.
      return new PropertyDescriptorCollection(descriptors.ToArray(), true);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
      Type destinationType) {
      // The value and destination type are ignored, so the collapsed row always shows the same
      // resource text.
      return Resources.String64;
    }

    /// <summary>
    /// Returns the held exception and clears it atomically.
    /// </summary>
    public Exception Release() {
      return Interlocked.Exchange(ref _exception, null);
    }

    /// <summary>
    /// Each descriptor returns the string captured when it was built, not a live dictionary lookup.
    /// </summary>
    private class DictElementPropertyDescriptor : SimplePropertyDescriptor {
      private readonly string _value;
      public DictElementPropertyDescriptor(string name, string value, Attribute[] attributes)
        : base(typeof(string), name, typeof(string), attributes) {
        _value = value;
      }

      public override object GetValue(object component) {
        return _value;
      }

      /// <summary>
      /// Writes are discarded, which matches the ReadOnlyAttribute given to every row.
      /// </summary>
      public override void SetValue(object component, object value) {
      }
    }
  }
}
