/*
 * Resolves parameter type names against a list of type descriptions, giving cached TypeConverters
 * and display names. The descriptions are copied when the proxy is built. A snapshot copies them
 * again into an array and can rebuild an equivalent proxy. The converter cache is left out of
 * serialization and rebuilt when it is first needed.
 */
using Owen.ProgrammableRelay;
using UniversalInputOutputModule.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace UniversalInputOutputModule.Helper
{
    internal sealed class ParameterTypeProxySnapshot
    {
        internal ParameterTypeDescription[] TypeDescriptions { get; }

        public ParameterTypeProxySnapshot(IEnumerable<ParameterTypeDescription> typeDescriptions)
        {
            TypeDescriptions = typeDescriptions.ToArray();
        }
    }

    [Serializable]
    internal sealed class ParameterTypeProxy
    {
        private readonly List<ParameterTypeDescription> _parameterTypeDescriptions;
        /// <summary>
        /// Because this field is not serialized, it is null after deserialization, and
        /// GetTypeConverter recreates it on first use.
        /// </summary>
        [NonSerialized]
        private Dictionary<String, TypeConverter> _parameterTypes;

        public ParameterTypeProxy(IEnumerable<ParameterTypeDescription> parameterTypeDescriptions)
        {
            _parameterTypeDescriptions = parameterTypeDescriptions.ToList();
        }

        internal ParameterTypeProxy(ParameterTypeProxySnapshot snapshot) : this(snapshot.TypeDescriptions)
        {
        }

        internal ParameterTypeProxySnapshot CreateSnapshot()
        {
            return new ParameterTypeProxySnapshot(_parameterTypeDescriptions);
        }

        public TypeConverter GetTypeConverter(String typeName)
        {
            if (_parameterTypes == null)
            {
                _parameterTypes = new Dictionary<String, TypeConverter>();
            }
            // The cache key is the name exactly as passed, and the dictionary is case-sensitive.
            // So "Int" and "int" get separate entries, even though both resolve to the same
            // description.
            if (_parameterTypes.TryGetValue(typeName, out var converter))
            {
                return converter;
            }
            var typeDescription = GetTypeDescription(typeName);
            converter = ParameterTypeConverterProvider.FromTypeDescription(typeDescription);
            _parameterTypes[typeName] = converter;
            return converter;
        }

        public String GetTypeDisplayName(String typeName)
        {
            var typeDescription = GetTypeDescription(typeName);
            // A description without a display name falls back to the requested name.
            return typeDescription.DisplayName ?? typeName;
        }

        /// <summary>
        /// Takes the first description whose name matches regardless of case. If none matches, it
        /// throws InvalidOperationException with the formatted resource message.
        /// </summary>
        private ParameterTypeDescription GetTypeDescription(String typeName)
        {
            return _parameterTypeDescriptions
                       .FirstOrDefault(item => String.Equals(item.Name, typeName, StringComparison.InvariantCultureIgnoreCase))
                   ?? throw new InvalidOperationException(String.Format(Resources.TypeNotFound, typeName));
        }
    }
}
