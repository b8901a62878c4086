// Stand-in for the vendor library Owen.General: small helpers for property names, enum values and free numbers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Owen.General
{
    public static class ExtensionMethods
    {
        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }

        /// <summary>The values of the enum that have a description (Item1), each once.</summary>
        public static IEnumerable<Tuple<string, T>> GetValuesFromEnum<T>() where T : struct, Enum
        {
            return typeof(T).GetFields()
                .Where(field => field.IsLiteral && Attribute.IsDefined(field, typeof(DescriptionAttribute)))
                .Select(field => Tuple.Create(((DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute))).Description, (T)field.GetValue(null)));
        }

        /// <summary>The smallest number from min to max that is not in the list; false when all are taken.</summary>
        public static bool GetFreeIndex(this List<uint> indexes, out uint freeIndex, uint max, uint min)
        {
            var taken = new HashSet<uint>(indexes);
            for (freeIndex = min; freeIndex <= max; freeIndex++)
            {
                if (!taken.Contains(freeIndex))
                {
                    return true;
                }
                if (freeIndex == max)
                {
                    break;
                }
            }
            return false;
        }
    }
}
