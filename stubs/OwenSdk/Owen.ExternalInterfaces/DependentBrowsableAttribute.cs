// Stand-in for the IDE SDK's mark of a property shown only while another property of the object has the given value
// (or, negative, any other value).
using System;

namespace Owen.ExternalInterfaces
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class DependentBrowsableAttribute : Attribute
    {
        public string NameProperty { get; set; }

        public object Value { get; set; }

        public bool IsNegative { get; set; }

        public bool IsEquals(object instance)
        {
            var value = instance.GetType().GetProperty(NameProperty).GetValue(instance);
            return Equals(value, Value) != IsNegative;
        }
    }
}
