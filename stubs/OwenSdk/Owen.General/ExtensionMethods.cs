// Stand-in for the vendor library Owen.General's helpers: a property's name from its lambda, the part of a
// multilingual text for a culture, and the innermost exception.
using System;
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
    }
}
