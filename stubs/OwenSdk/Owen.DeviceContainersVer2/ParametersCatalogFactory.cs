// Stand-in for the vendor library Owen.DeviceContainersVer2: makes the parameter catalogs of a container
// from its NODE_KAT items. A parameter's type comes from its PROPERTY (TYPE: UNSIGNED, SIGNED, FLOAT, ENUM,
// STRING, DATETIME; SIZE in bytes; MAPPING: HEX, BITMASK, IP, PHONE, HEXSTRING), the rest from its
// DESCRIPTOR. Registers follow one another from the start register (two bytes each); nodes at the hidden
// indexes (among the container's nodes with a value) take registers but are left out of the catalogs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Owen.DeviceContainersVer2.Entities;
using Owen.DeviceContainersVer2.ValueObjects;

namespace Owen.DeviceContainersVer2
{
    public class ParametersCatalogFactory
    {
        private readonly List<DescriptionItem> _properties;
        private readonly List<DescriptionItem> _descriptors;
        private readonly List<DescriptionItem> _parameterItems;
        private readonly int _startRegister;
        private readonly HashSet<int> _hiddenIndexes;
        private int _nextCatalogId = 1;
        private int _nextNodeIndex;
        private int _registerOffset;

        public ParametersCatalogFactory(IEnumerable<DescriptionItem> properties, IEnumerable<DescriptionItem> descriptors,
            IEnumerable<DescriptionItem> parameterItems, int startRegister, IEnumerable<int> hiddenIndexes)
        {
            _properties = properties.GetNodes("PROPERTY").ToList();
            _descriptors = descriptors.GetNodes("DESCRIPTOR").ToList();
            _parameterItems = parameterItems.ToList();
            _startRegister = startRegister;
            _hiddenIndexes = new HashSet<int>(hiddenIndexes);
        }

        /// <param name="stringConverter">Reads the values of string parameters.</param>
        public IEnumerable<ParametersCatalog> CreateCatalogWithParameters(IEnumerable<DescriptionItem> catalogNodes, TypeConverter stringConverter, AutoParamSettings autoParamSettings)
        {
            return catalogNodes.Select(node => CreateCatalog(node, stringConverter, autoParamSettings)).ToList();
        }

        private ParametersCatalog CreateCatalog(DescriptionItem catalogNode, TypeConverter stringConverter, AutoParamSettings autoParamSettings)
        {
            var uniqueId = _nextCatalogId++;
            var parameters = new List<Parameter>();
            var nestedCatalogs = new List<ParametersCatalog>();
            foreach (var child in catalogNode.Children)
            {
                if (string.Equals(child.Tag, "NODE_KAT", StringComparison.OrdinalIgnoreCase))
                {
                    nestedCatalogs.Add(CreateCatalog(child, stringConverter, autoParamSettings));
                }
                else if (child.GetPropertyValue("VALUE") != null)
                {
                    var parameter = CreateParameter(child, stringConverter);
                    if (!_hiddenIndexes.Contains(IndexOfParameterItem(child)))
                    {
                        parameters.Add(parameter);
                    }
                }
            }
            return new ParametersCatalog(uniqueId, parameters, nestedCatalogs, autoParamSettings, catalogNode.OpeningAttributes);
        }

        private int IndexOfParameterItem(DescriptionItem node)
        {
            var index = _parameterItems.FindIndex(_nextNodeIndex, item => item.GetPropertyValue("VALUE") == node.GetPropertyValue("VALUE")
                && item.GetPropertyValue("DESCRIPTOR") == node.GetPropertyValue("DESCRIPTOR"));
            _nextNodeIndex = index + 1;
            return index;
        }

        private Parameter CreateParameter(DescriptionItem node, TypeConverter stringConverter)
        {
            var property = Find(_properties, node.GetPropertyValue("PROPERTY"));
            var descriptor = Find(_descriptors, node.GetPropertyValue("DESCRIPTOR"));
            var size = int.Parse(property.GetPropertyValue("SIZE") ?? "0", CultureInfo.InvariantCulture);
            var valueType = GetValueType(property.GetPropertyValue("TYPE"), size, property.GetPropertyValue("MAPPING"));
            var isEnum = string.Equals(property.GetPropertyValue("TYPE"), "ENUM", StringComparison.OrdinalIgnoreCase);
            var text = descriptor.GetPropertyValue("DATA");
            object value;
            if (valueType.Type == typeof(string))
                value = stringConverter.ConvertFromInvariantString(text ?? string.Empty);
            else
                value = Convert.ChangeType(text ?? "0", valueType.Type == typeof(DateTime) ? typeof(uint) : valueType.Type, CultureInfo.InvariantCulture);
            var registerOffset = _registerOffset;
            _registerOffset += (size + 1) / 2;
            return new Parameter(
                int.Parse(descriptor.GetPropertyValue("M0x0D"), CultureInfo.InvariantCulture),
                descriptor.GetPropertyValue("NAME") ?? node.GetPropertyValue("VALUE"),
                descriptor.GetPropertyValue("UNIT"),
                valueType,
                isEnum ? new DataType(typeof(EnumValuePointer), MappingTypeEnum.None) : valueType,
                value,
                descriptor.GetPropertyValue("MIN"),
                descriptor.GetPropertyValue("MAX"),
                int.Parse(descriptor.GetPropertyValue("STRING") ?? "-1", CultureInfo.InvariantCulture),
                IsYes(property.GetPropertyValue("WRITE"), false) || IsYes(descriptor.GetPropertyValue("READONLY"), true),
                _startRegister,
                registerOffset);
        }

        private static bool IsYes(string text, bool yes) => string.Equals(text, yes ? "YES" : "NO", StringComparison.OrdinalIgnoreCase);

        private static DescriptionItem Find(IEnumerable<DescriptionItem> items, string name)
        {
            return items.FirstOrDefault(item => item.OpeningAttributes == name) ?? throw new InvalidOperationException($"No item {name}.");
        }

        private static DataType GetValueType(string type, int size, string mapping)
        {
            Type valueType;
            switch (type?.ToUpperInvariant())
            {
                case "UNSIGNED":
                case "ENUM":
                    valueType = size == 1 ? typeof(byte) : size == 2 ? typeof(ushort) : typeof(uint);
                    break;
                case "SIGNED":
                    valueType = size == 1 ? typeof(sbyte) : size == 2 ? typeof(short) : typeof(int);
                    break;
                case "FLOAT":
                    valueType = typeof(float);
                    break;
                case "STRING":
                    return new DataType(typeof(string), mapping == "HEXSTRING" ? MappingTypeEnum.HexadecimalString : MappingTypeEnum.String);
                case "DATETIME":
                    valueType = typeof(DateTime);
                    break;
                default:
                    throw new NotSupportedException(type);
            }
            switch (mapping)
            {
                case "HEX":
                    return new DataType(valueType, MappingTypeEnum.HexNumber);
                case "BITMASK":
                    return new DataType(valueType, MappingTypeEnum.BitMask);
                case "IP":
                    return new DataType(valueType, MappingTypeEnum.IpAddress);
                case "PHONE":
                    return new DataType(valueType, MappingTypeEnum.PhoneNumber);
                default:
                    return new DataType(valueType, MappingTypeEnum.None);
            }
        }
    }
}
