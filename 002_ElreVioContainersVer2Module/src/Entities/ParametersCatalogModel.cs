/*
 * Model node for one device instance's parameter catalog in the module tree. It starts with a
 * placeholder catalog, and every replacement is first checked so that each enum parameter has a
 * distinct, defined text for every value in its range. The same class supplies type converters for
 * parameter values, chosen from the CLR value type and its mapping type. The enum converters and
 * GetStringByNumber both read their texts through the injected enum value provider, and node
 * containers are built by the injected factory, which receives this model and the host.
 */
using ElreVio.ContainersVer2Module.DomainLayer.Interfaces;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Entities;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.TypeConverters;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DeviceContainersVer2 = Owen.DeviceContainersVer2;
namespace ElreVio.ContainersVer2Module.Entities
{
    public sealed class ParametersCatalogModel : IModelInfo, IParameterTypeConverterFactory
    {
        private readonly IModelInfo _parent;

        private ParametersCatalog _parametersCatalog;

        /// <summary>
        /// Returned as is by GetModelChildren, so callers add and remove children on this list
        /// directly.
        /// </summary>
        private readonly List<IModelInfo> _childrenModelInfos;

        private readonly INodeContainerFactory _nodeContainerFactory;

        private readonly IDeviceDescriptor _deviceDescriptor;

        private readonly IEnumValueProvider _enumValueProvider;

        public Guid DeviceInstanceUId { get; }

        public ParametersCatalogModel(IEnumValueProvider enumValueProvider, INodeContainerFactory nodeContainerFactory, IDeviceDescriptor deviceDescriptor, Guid deviceInstanceUId, IModelInfo parent = null)
        {
            DeviceInstanceUId = deviceInstanceUId;
            _enumValueProvider = enumValueProvider;
            _nodeContainerFactory = nodeContainerFactory;
            _deviceDescriptor = deviceDescriptor;
            _parent = parent;
            // Placeholder catalog built with 0 and empty parameter and child lists, so
            // GetParameters has nothing to return until Catalog is set.
            _parametersCatalog = new ParametersCatalog(0, Enumerable.Empty<Parameter>(), Enumerable.Empty<ParametersCatalog>(), null);
            _childrenModelInfos = new List<IModelInfo>();
        }

        public bool IsModified { get; set; }

        public IModelInfo ParentModelInfo => _parent;

        public ParametersCatalog Catalog
        {
            get => _parametersCatalog;
            set
            {
                // Replacement is allowed only while the current catalog's UniqueId is 0; once a
                // catalog with a nonzero id is set, any further assignment throws.
                if (_parametersCatalog.UniqueId != 0)
                    throw new InvalidOperationException();
                // Validation runs before the field is written, so a catalog that fails it leaves
                // the current catalog in place.
                ValidateCatalogWithEnumParameters(value);
                _parametersCatalog = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Checks every parameter whose display type is EnumValuePointer, skipping those with a
        /// negative StringNumber. The range is the parameter's minimum and maximum, parsed by the
        /// converter for its value type with the type's limits as fallback, and the texts for that
        /// range are fetched at the parameter's string number.
        /// </summary>
        private void ValidateCatalogWithEnumParameters(ParametersCatalog catalog)
        {
            var enumParameters = catalog.GetParameters()
                .Where(item => item.DisplayType.Type == typeof(DeviceContainersVer2.ValueObjects.EnumValuePointer));
            foreach (Parameter enumParameter in enumParameters)
            {
                // The converter is picked by ValueType, so an unsupported value type makes the
                // Catalog setter throw NotSupportedException.
                var converter = GetTypeConverter(enumParameter.ValueType, enumParameter);
                var startStringNumber = enumParameter.StringNumber;
                if (startStringNumber < 0)
                    continue;

                var minValue = converter.ConvertFromStringOrDefault(enumParameter.GetMinimumValue(), enumParameter.GetTypeMinValue());
                var min = Convert.ToInt32(minValue);
                var maxValue = converter.ConvertFromStringOrDefault(enumParameter.GetMaximumValue(), enumParameter.GetTypeMaxValue());
                var max = Convert.ToInt32(maxValue);
                var listStrings = _enumValueProvider.GetStringRange(new DeviceContainersVer2.ValueObjects.EnumValuePointer(min, startStringNumber), new DeviceContainersVer2.ValueObjects.EnumValuePointer(max, startStringNumber)).ToList();

                // A missing text is reported by its value: with min 3 and texts ["Off", null,
                // "On"], the message names value 4.
                if (listStrings.Any(item => item == null))
                    throw new InvalidOperationException(string.Format(Properties.Resources.EnumParameterValueNotDefined, enumParameter, min + listStrings.IndexOf(null)));
                // Only the earliest-appearing repeated text is reported, with its first and last
                // value: min 2 and texts ["A", "B", "A"] report 2 and 4.
                var sameText = listStrings.GroupBy(item => item).FirstOrDefault(item => item.Count() > 1);
                if (sameText != null)
                    throw new InvalidOperationException(string.Format(Properties.Resources.EnumParameterHasTheSameValues, enumParameter, min + listStrings.IndexOf(sameText.Key), min + listStrings.LastIndexOf(sameText.Key)));
            }

        }

        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            return _nodeContainerFactory.CreateNodeContainer(this, host);
        }

        public IList<IModelInfo> GetModelChildren()
        {
            return _childrenModelInfos;
        }

        /// <summary>
        /// Yields no device parameters; this model's parameters come from the catalog through
        /// GetParameters.
        /// </summary>
        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            yield break;
        }

        /// <summary>
        /// A negative number means no text; otherwise the text at value 0 of that string number is
        /// returned, using the same pointer form that validation uses for a value range.
        /// </summary>
        public string GetStringByNumber(int stringNumber)
        {
            if (stringNumber < 0)
                return null;
            return _enumValueProvider.GetString(new DeviceContainersVer2.ValueObjects.EnumValuePointer(0, stringNumber));
        }

        public IEnumerable<Parameter> GetParameters()
        {
            return _parametersCatalog.GetParameters();
        }

        public override string ToString()
        {
            return $"{GetType().Name}; Каталог=[{_parametersCatalog}]";
        }

        /// <summary>
        /// Chooses the converter from the simple name of the CLR value type, so a same-named type
        /// from another namespace matches too; the mapping type then selects a variant.
        /// </summary>
        public TypeConverter GetTypeConverter(DeviceContainersVer2.ValueObjects.DataType typeValue, Parameter parameter)
        {
            var mappingType = typeValue.MappingType;
            switch (typeValue.Type.Name)
            {
                // PhoneNumber floats use StringFloatConverter, and every other mapping uses
                // FloatStringConverter.
                case nameof(Single):
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.PhoneNumber)
                        return StringFloatConverter.Instance;
                    return FloatStringConverter.Instance;
                // The unsigned types share one pattern: HexNumber gives an unsigned converter with
                // HexFormat set, BitMask gives a bit-mask converter, and anything else gives a
                // plain unsigned converter; only UInt32 also accepts IpAddress.
                case nameof(UInt32):
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.HexNumber)
                    {
                        var stringConverter = new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(uint)));
                        stringConverter.HexFormat = true;
                        return stringConverter;
                    }
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.BitMask)
                        return new BitMaskStringConverter(TypeDescriptor.GetConverter(typeof(uint)));
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.IpAddress)
                        return IpAddressConverter.Instance;
                    return new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(uint)));
                case nameof(UInt16):
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.HexNumber)
                    {
                        var stringConverter = new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(ushort)));
                        stringConverter.HexFormat = true;
                        return stringConverter;
                    }
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.BitMask)
                        return new BitMaskStringConverter(TypeDescriptor.GetConverter(typeof(ushort)));
                    return new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(ushort)));
                case nameof(Byte):
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.HexNumber)
                    {
                        var stringConverter = new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(byte)));
                        stringConverter.HexFormat = true;
                        return stringConverter;
                    }
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.BitMask)
                        return new BitMaskStringConverter(TypeDescriptor.GetConverter(typeof(byte)));
                    return new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(byte)));
                // Signed integer types ignore the mapping type.
                case nameof(Int32):
                    return new SignedStringConverter(TypeDescriptor.GetConverter(typeof(int)));
                case nameof(Int16):
                    return new SignedStringConverter(TypeDescriptor.GetConverter(typeof(short)));
                case nameof(SByte):
                    return new SignedStringConverter(TypeDescriptor.GetConverter(typeof(sbyte)));
                case nameof(DateTime):
                    return new DateTimeUIntConverter();
                // parameter must not be null here; ValuesCount is the type maximum plus one, so a
                // maximum of 255 gives 256 values, with texts read from the parameter's
                // StringNumber.
                case nameof(DeviceContainersVer2.ValueObjects.EnumValuePointer):
                    return new Infrastructure.Adapters.EnumTypeConverter
                    {
                        EnumValueProvider = _enumValueProvider,
                        FirstStringIndex = parameter.StringNumber,
                        ValuesCount = Convert.ToInt32(parameter.GetTypeMaxValue()) + 1
                    };
                // Only the String and HexadecimalString mappings are handled; the String mapping
                // encodes with the code page from the device description.
                case nameof(String):
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.String)
                        return new StringCodePageConverter(_deviceDescriptor.GetDeviceDescription().CodePage);
                    if (mappingType == DeviceContainersVer2.ValueObjects.MappingTypeEnum.HexadecimalString)
                        return new StringValueConverter();
                    // Any other string mapping breaks out to the NotSupportedException below, as
                    // do unlisted value types.
                    break;
            }

            throw new NotSupportedException();
        }


    }


}
