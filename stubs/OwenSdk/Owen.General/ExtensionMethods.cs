// Stand-in for the vendor library Owen.General's helpers: a property's name from its lambda, the part of a
// multilingual text for a culture, the innermost exception, the values of an enum with their
// descriptions, and a free number.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace Owen.General
{
    public static class ExtensionMethods
    {
        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression conversion ? conversion.Operand : property.Body;
            return ((MemberExpression)body).Member.Name;
        }

        /// <summary>A multilingual text is "en:Text|ru:Текст": the part for the culture's language, else the first part; other text as it is.</summary>
        public static string SubString(this string text, CultureInfo culture)
        {
            var parts = text.Split('|');
            var part = parts.FirstOrDefault(item => item.StartsWith(culture.TwoLetterISOLanguageName + ":", StringComparison.Ordinal)) ?? parts[0];
            return parts.Length > 1 && part.IndexOf(':') == 2 ? part.Substring(3) : part;
        }

        public static Exception GetBaseInnerException(this Exception exception)
        {
            while (exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            return exception;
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
