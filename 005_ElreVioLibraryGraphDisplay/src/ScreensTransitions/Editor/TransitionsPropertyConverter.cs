/*
 * Describes transition collections for a property grid. ConvertTo shows a set or not-set text
 * depending on whether the collection has any items. GetProperties expands each variable-based
 * transition into a read-only string sub-property named by the target screen's full name, with the
 * variable's text as its value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.ScreensTransitions.Editor
{
    internal class TransitionsPropertyConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context) => true;

        public override PropertyDescriptorCollection GetProperties(
            ITypeDescriptorContext context,
            object value,
            Attribute[] attributes)
        {
            // Any other value, including null, gives an empty collection, so nothing can be
            // expanded.
            if (!(value is IEnumerable<ITransitionByVariable> transitions))
            {
                return new PropertyDescriptorCollection(new PropertyDescriptor[] { });
            }


            var properties = transitions.Select(t =>
                new ReadOnlyTuplePropertyDescriptor(t.Target.FullName, $"{t.Variable}")).ToArray();
            // The true argument makes the returned collection read-only.
            return new PropertyDescriptorCollection(properties, true);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            // Null, a non-transition value or an empty sequence show the not-set text;
            // destinationType is not consulted.
            if (!(value is IEnumerable<ITransition> transitions) || !transitions.Any())
            {
                return Resources.ValueIsNotSet;
            }

            return Resources.ValueIsSet;
        }

        private class ReadOnlyTuplePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// Both the component type and the property type are string, and the ReadOnlyAttribute
            /// marks the entry as non-editable in the grid.
            /// </summary>
            public ReadOnlyTuplePropertyDescriptor(string name, string value) 
                : base(typeof(string), name, typeof(string), new []{new ReadOnlyAttribute(true)})
            {
                _value = value;
            }
            /// <summary>
            /// The component is ignored; the string captured at construction is returned.
            /// </summary>
            public override object GetValue(object component) => _value;

            public override void SetValue(object component, object value) => throw new NotSupportedException();
            private readonly string _value;
        }


    }
}
