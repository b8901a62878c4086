/*
 * Builds the FormatAttribute for one control property, choosing its form from the runtime type of
 * the property value. Action groups and dynamic string groups become object references that hold
 * the id the entities manager gives them. Non-empty variables become variable references,
 * serialized through the IVariable serializer entry. Everything else becomes a constant. The
 * attribute id comes from the types repository, keyed by control name and property name. Each type
 * byte carries the value type code in its upper bits and the attribute kind in its low three bits.
 */
namespace ElreVio.BinaryVisualizationFormat.Formatters;

using ElreVio.BinaryVisualizationFormat;
using GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

internal class AttributeFormatter
{
    /// <summary>
    /// Attribute kinds 1 to 3 fit in the three low bits below this shift.
    /// </summary>
    public const byte FormatValueTypeBitShift = 3;

    public const int ConstantValueAttributeType = 1;
    public const int InternalVariableReferenceAttributeType = 2;
    public const int InternalObjectVidReferenceAttributeType = 3;

    /// <summary>
    /// GetValueTypeBinary returns this for any type not in the table below.
    /// </summary>
    private const byte _complexTypeBinaryValue = 14;

    /// <summary>
    /// Value type codes that are shifted above FormatValueTypeBitShift; indexing with a type
    /// missing here throws KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<Type, byte> _typeToBinaryMask = new()
    {
        { typeof (bool), 0b0010 },
        { typeof (byte), 0b0011 }, { typeof (ushort), 0b0100 }, { typeof (uint), 0b0101 },  { typeof (ulong), 0b0110 },
        { typeof (short), 0b0111 }, { typeof (int), 0b1001 },  { typeof (long), 0b1010 },
        { typeof (float), 0b1011 },  { typeof (double), 0b1100 }, { typeof (string), 0b1101},
    };

    private readonly CommonVisualizationEntitiesManager _variableManager;
    private readonly IVisualizationTypesRepository _visualizationTypesRepository;
    private readonly Dictionary<Type, Func<object, IPackerFacade, byte[]>> _valueSerializers;
    private readonly IPackerFacade _facade;

    private readonly ICommonVisualizationEntitiesManager _manager;

    public AttributeFormatter(CommonVisualizationEntitiesManager variableManager,
        IVisualizationTypesRepository visualizationTypesRepository,
        IPackerFacade facade, ICommonVisualizationEntitiesManager manager, Dictionary<Type, Func<object, IPackerFacade, byte[]>> valueSerializers)
    {
        _variableManager = variableManager ?? throw new ArgumentNullException(nameof(variableManager));
        _visualizationTypesRepository = visualizationTypesRepository ?? throw new ArgumentNullException(nameof(visualizationTypesRepository));
        _valueSerializers = valueSerializers ?? throw new ArgumentNullException(nameof(valueSerializers));
        _facade = facade ?? throw new ArgumentNullException(nameof(facade));
        _manager = manager ?? throw new ArgumentNullException(nameof(manager));
    }

    public FormatAttribute MakeFormattedAttribute(IElementProperty property, string controlName, FormatterType formatterType = FormatterType.Default)
    {
        FormatAttribute CreateReferenceToActionGroup(IActionGroup group)
        {
            // An empty group gets no attribute, and returning null lets ControlFormatter drop it.
            if (group.Actions.Any() == false)
            {
                return null;
            }

            return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                VidRefernceType,
                BitConverter.GetBytes(_manager.GetActionGroupId(group))
                );
        }

        FormatAttribute CreateReferenceToStringGroup(IDynamicStringGroup stringGroup)
        {
            return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                VidRefernceType,
                BitConverter.GetBytes(_manager.GetStringGroupId(stringGroup))
                );
        }

        FormatAttribute CreateReferenceToVariable(IVariable variable)
        {
            return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                VariableRefernceType,
                _valueSerializers[typeof(IVariable)](variable, _facade)
                );
        }

        // Used for Enum properties: the value goes through the byte serializer and is typed as a
        // constant byte (type byte 25).
        FormatAttribute CreateByteEnumeration()
        {
            return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                ValueTypeAndAttributeToSingleByte(ConstantValueAttributeType, _typeToBinaryMask[typeof(byte)]),
                _valueSerializers[typeof(byte)](property.Value, _facade));
        }

        FormatAttribute CreateSimpleAttrubute()
        {
            // The declared VariableType, not the value's runtime type, picks both the type code
            // and the serializer; every type GetRealPropertyType returns has an entry in the mask
            // table.
            Type type = GetRealPropertyType(property.TypeProperty);
            byte typeMask = _typeToBinaryMask[type];
            return new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId(controlName, property.Name),
                ValueTypeAndAttributeToSingleByte(ConstantValueAttributeType, typeMask),
                _valueSerializers[type](property.Value, _facade));
        }

        // Arms are tried from top to bottom, so reference values take precedence over the Enum
        // formatter type. An empty variable yields null instead of falling through to a constant.
        return property.Value switch
        {
            IActionGroup group => CreateReferenceToActionGroup(group),
            IDynamicStringGroup strGroup => CreateReferenceToStringGroup(strGroup),
            IVariable variable when variable.IsEmpty == false => CreateReferenceToVariable(variable),
            IVariable emptyVariable when emptyVariable.IsEmpty == true => null,
            _ when formatterType == FormatterType.Enum => CreateByteEnumeration(),
            _ => CreateSimpleAttrubute(),
        };
    }

    public static byte ValueTypeAndAttributeToSingleByte(byte attributeType, byte valueType)
    {
        // For example, a byte constant gives (3 << 3) | 1 = 25, a uint constant (5 << 3) | 1 = 41,
        // and a string constant (13 << 3) | 1 = 105.
        return (byte)(valueType << FormatValueTypeBitShift | attributeType);
    }

    /// <summary>
    /// The ushort code with kind 3: (4 &lt;&lt; 3) | 3 = 35.
    /// </summary>
    public static byte VidRefernceType => ValueTypeAndAttributeToSingleByte(InternalObjectVidReferenceAttributeType, _typeToBinaryMask[typeof(ushort)]);

    /// <summary>
    /// The ushort code with kind 2: (4 &lt;&lt; 3) | 2 = 34.
    /// </summary>
    public static byte VariableRefernceType => ValueTypeAndAttributeToSingleByte(InternalVariableReferenceAttributeType, _typeToBinaryMask[typeof(ushort)]);

    /// <summary>
    /// Unlike the dictionary indexer, this never throws for an unlisted type. It falls back to code
    /// 14, which shifts to 112 before the kind is added.
    /// </summary>
    public static byte GetValueTypeBinary(Type type)
    {
        if (_typeToBinaryMask.ContainsKey(type) == false)
        {
            return _complexTypeBinaryValue;
        }

        return _typeToBinaryMask[type];
    }

    /// <summary>
    /// Any VariableType not listed throws NotSupportedException, so such properties cannot be
    /// written as simple constants.
    /// </summary>
    private static Type GetRealPropertyType(VariableType type) => type switch
    {
        VariableType.Float => typeof(float),
        VariableType.UInt16 => typeof(ushort),
        VariableType.String16 => typeof(string),
        VariableType.Byte => typeof(byte),
        VariableType.UInt32 => typeof(uint),
        VariableType.Boolean => typeof(bool),
        _ => throw new NotSupportedException(),
    };

}
