/*
 * Two-way conversion between a value object and its wire bytes.
 */
using System.Collections.Generic;

namespace TransportLevel.Interfaces
{
    public interface ITypeValueConverter
    {
        object ConvertTo(IEnumerable<byte> data);
        IEnumerable<byte> ConvertFrom(object value);
    }
}
