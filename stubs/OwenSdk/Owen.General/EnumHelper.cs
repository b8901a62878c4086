// Stand-in for the vendor library Owen.General: the description of an enum value, else its name.
using System;
using System.ComponentModel;
using System.Linq;

namespace Owen.General
{
    public static class EnumHelper
    {
        public static string GetDescription(Enum value)
        {
            var description = value.GetType().GetFields()
                .Where(field => field.IsLiteral && Equals(field.GetValue(null), value))
                .Select(field => (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)))
                .FirstOrDefault(attribute => attribute != null);
            return description?.Description ?? value.ToString();
        }
    }
}
