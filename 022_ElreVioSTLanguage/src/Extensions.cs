using System;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage;

internal static class Extensions
{
    /// <summary>
    /// A one-element array.
    /// </summary>
    public static IEnumerable<T> ToEnumerable<T>(this T item) => new[] { item };

    public static IEnumerable<T> NotNull<T>(this IEnumerable<T> source) where T : class => source.Where(x => x != null);

    public static bool IsEmpty<T>(this IEnumerable<T> source) => !source.Any();

    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
            action(item);
    }

    /// <summary>
    /// Placeholders work as in string.Format, starting at {0}.
    /// </summary>
    public static string Format(this string format, params object[] args) => string.Format(format, args);

    /// <summary>
    /// Whether the cursor, or the whole selection, lies within the symbol.
    /// </summary>
    public static bool IsAtPosition(this ISymbol symbol, int offset, int selectionLength) =>
        offset >= symbol.Offset && offset + selectionLength <= symbol.Offset + symbol.Length;
}
