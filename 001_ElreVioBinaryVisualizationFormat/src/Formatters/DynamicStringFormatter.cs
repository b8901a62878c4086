/*
 * Writes one entry of a dynamic string group as an object of type 10 with no children. It has two
 * constant attributes: a string type of 1 as a byte, and the bound variable value as a uint. The
 * text is not stored here, because DynamicStringGroupFormatter writes all texts together in the
 * parent.
 */
namespace ElreVio.BinaryVisualizationFormat.Formatters;

using ElreVio.BinaryVisualizationFormat.Formatters;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;

internal class DynamicStringFormatter : IObjectFormatter<IDynamicString>
{
    private const byte StringTypeAttributeId = 1;
    private const byte TextAttributerId = 2;

    private const byte VariableValueAttributeId = 3;

    private const byte StringTypeId = 10;

    private readonly IIdGenerator _generator;
    private readonly Dictionary<Type, Func<object, IPackerFacade, byte[]>> _valueSerializers;

    public DynamicStringFormatter(IIdGenerator generator, Dictionary<Type, Func<object, IPackerFacade, byte[]>> valueSerializers)
    {
        _generator = generator ?? throw new ArgumentNullException(nameof(generator));
        _valueSerializers = valueSerializers ?? throw new ArgumentNullException(nameof(valueSerializers));
    }

    public FormatObject MakeFormattedObject(IDynamicString valueToFormat)
    {
        const byte stringType = 1;
        // The type byte is (3 << 3) | 1 = 25, and the payload is the single byte 1.
        var typeAttribute = new FormatAttribute(StringTypeAttributeId,
            AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(byte))),
            stringType.ToFormat());

        // The type byte is (5 << 3) | 1 = 41. The four-byte payload comes from BitConverter in the
        // machine's byte order, so 7 on a little-endian machine is 07 00 00 00.
        var varableValueAttribute = new FormatAttribute(VariableValueAttributeId,
            AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(uint))),
            valueToFormat.BindedVariableValue.ToFormat());

        var attributes = new List<FormatAttribute>()
        {
            typeAttribute,varableValueAttribute
        };

        return new FormatObject(new List<FormatObject>(), attributes,
            StringTypeId, _generator.GetNextId());
    }
}
