/*
 * Lets a property grid expand a transition list into one entry per transition, each editable
 * through TransitionEditor. All entries share the same display name from the resources. The list
 * is reversed, so the collection begins with the last transition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using ElreVio.Visualization.Properties;

namespace ElreVio.Visualization
{
    public class TransitionsTypeConverter : TypeConverter
    {
        public override bool GetPropertiesSupported( ITypeDescriptorContext context) => true;

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
            Attribute[] attributes)
        {
            var properties = new List<PropertyDescriptor>();
            var attr = new Attribute[] { new EditorAttribute(typeof(TransitionEditor), typeof(UITypeEditor)) };
            
            // The value must be a ListTransitions; any other object makes this cast throw.
            foreach (TransitionToScreen transition in ((ListTransitions)value).GetTransitions())
                properties.Add(new TransitionPropertyDescriptor(Resources.TransitionToScreen, attr, transition));
            properties.Reverse();

            return new PropertyDescriptorCollection(properties.ToArray(), true);
        }
        
        /// <summary>
        /// Returns the transition it was built with for any component and ignores assignments, so
        /// edits act on the transition object itself.
        /// </summary>
        private sealed class TransitionPropertyDescriptor : SimplePropertyDescriptor
        {
            private readonly TransitionToScreen _value;

            public TransitionPropertyDescriptor(string name, Attribute[] attributes, TransitionToScreen value)
                : base(typeof(TransitionToScreen), name, typeof(TransitionToScreen), attributes)
            {
                this._value = value;
            }

            public override object GetValue(object component) => _value;

            public override void SetValue(object component, object value)
            {
            }
        }
    }
}
