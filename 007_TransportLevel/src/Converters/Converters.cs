/*
 * Maps a .NET type to the shared converter that turns its values into wire bytes and back. The
 * table is built once, when the class is first used, and is only read afterwards through
 * GetValueConverterByType, which folds every enum onto the byte converter.
 */
using System;
using System.Collections.Generic;
using TransportLevel.Interfaces;
using TransportLevel.Properties;

namespace TransportLevel.Converters {
    public sealed class Converters {
        private static readonly Dictionary<Type, ITypeValueConverter> _converters = InitializeConverters();

        private static Dictionary<Type, ITypeValueConverter> InitializeConverters() {
            return new Dictionary<Type, ITypeValueConverter> {
                { typeof(string), StringValueConverter.Instance },
                { typeof(ushort), Uint16ValueConverter.Instance },
                { typeof(byte), ByteValueConverter.Instance },
                { typeof(sbyte), SByteValueConverter.Instance },
                { typeof(uint), UInt32ValueConverter.Instance },
                { typeof(int), Int32ValueConverter.Instance },
                { typeof(float), SingleValueConverter.Instance },
                { typeof(short), Int16ValueConverter.Instance },
                { typeof(void), VoidValueConverter.Instance },
                { typeof(TypeRealTime), RealTimeValueConverter.Instance }
            };
        }

        public static ITypeValueConverter GetValueConverterByType(Type type) {
            // An enum is looked up as byte whatever its underlying type, so its value travels as
            // one byte and reads back as a byte rather than as the enum.
            if (type.BaseType == typeof(Enum)) {
                type = typeof(byte);
            }
            ITypeValueConverter converter;
            // Lookup is by exact type, so a nullable or derived type is not found and raises
            // NotSupportedException.
            if (!_converters.TryGetValue(type, out converter)) {
                throw new NotSupportedException(string.Format(Resources.TypeNotDefined, type));
            }
            return converter;
        }
    }
}
