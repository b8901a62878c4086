/*
 * Turns a byte or uint into attribute payload bytes: a byte as itself, a uint through
 * BitConverter.
 */
namespace ElreVio.BinaryVisualizationFormat.Formatters;

using System;

internal static class FormattingValuesExtensions
{
    public static byte[] ToFormat(this byte value) => new[] { value };

    public static byte[] ToFormat(this uint value) => BitConverter.GetBytes(value);
}
