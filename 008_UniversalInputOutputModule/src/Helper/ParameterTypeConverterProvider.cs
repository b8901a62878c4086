/*
 * Maps a type description's type keyword, matched case-insensitively, to the TypeConverter used
 * for values of that type.
 */
using Owen.ProgrammableRelay;
using System;
using System.ComponentModel;

namespace UniversalInputOutputModule.Helper
{
    public sealed class ParameterTypeConverterProvider
    {
        internal static TypeConverter FromTypeDescription(ParameterTypeDescription typeDescription)
        {
            // Lower-casing first means "Int32" and "INT32" both select the Int32 converter.
            switch (typeDescription.Type.ToLowerInvariant())
            {
                case ("int32"): return TypeDescriptor.GetConverter(typeof(Int32));
                case ("uint32"): return TypeDescriptor.GetConverter(typeof(UInt32));
                case ("int16"): return TypeDescriptor.GetConverter(typeof(Int16));
                case ("uint16"): return TypeDescriptor.GetConverter(typeof(UInt16));
                case ("byte"): return TypeDescriptor.GetConverter(typeof(Byte));
                case ("sbyte"): return TypeDescriptor.GetConverter(typeof(SByte));
                // Single and enum get their own converter instances, and the enum converter is
                // built from the description's allowed values. The other types use converters from
                // TypeDescriptor.
                case ("single"): return new IndependentSingleTypeConverter();
                case ("enum"): return new ListValueTypeConverter(typeDescription.TypeValues);
                case ("string"): return TypeDescriptor.GetConverter(typeof(String));
                // Any other keyword, such as "double", throws NotSupportedException.
                default: throw new NotSupportedException();
            }
        }
    }
}
