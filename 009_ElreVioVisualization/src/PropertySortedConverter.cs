/*
 * Type converter that lets a property grid expand an object and lists its properties in a set
 * order. Properties that carry OrderAttribute come first, in ascending Order; the rest follow,
 * sorted by display name in the current culture.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ElreVio.Visualization
{
    internal sealed class PropertySortedConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context) => true;

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
            Attribute[] attributes) => TypeDescriptor.GetProperties(value, attributes).Sort(new PropertyDescriptorComparer());

        private sealed class PropertyDescriptorComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                var propertyDescriptorX = (PropertyDescriptor)x;
                var propertyDescriptorY = (PropertyDescriptor)y;

                // Example: "Zeta" with Order 2, "Beta" with Order 1 and "Alpha" without an order
                // sort as Beta, Zeta, Alpha.
                var orderX = (OrderAttribute)propertyDescriptorX.Attributes[typeof(OrderAttribute)];
                var orderY = (OrderAttribute)propertyDescriptorY.Attributes[typeof(OrderAttribute)];
                if (orderX != null)
                {
                    if (orderY is null) return -1;
                    return orderX.Order.CompareTo(orderY.Order);
                }

                if (orderY != null)
                    return 1;
                
                return string.Compare(propertyDescriptorX.DisplayName, propertyDescriptorY.DisplayName, StringComparison.CurrentCulture);
            }
        }
    }
}
