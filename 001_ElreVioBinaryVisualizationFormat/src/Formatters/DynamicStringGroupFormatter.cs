/*
 * Writes a dynamic string group as an object whose children are its strings, each built by the
 * string formatter. It adds a byte type attribute of 0 and one string attribute that holds every
 * text. Strings are sorted by bound variable value first, and both the children and the joined
 * text use that order, so line n of the text belongs to child n. The type id depends on the format
 * version.
 */
namespace ElreVio.BinaryVisualizationFormat.Formatters;

using ElreVio.BinaryVisualizationFormat.Interfaces;
using GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

internal class DynamicStringGroupFormatter : IObjectFormatter<IDynamicStringGroup>
{
    const byte StringTypeAttributeId = 1;
    const byte TextAttributerId = 2;
    const byte StringTypeIdVer1 = 10;
    const byte StringTypeIdVer2 = 253;

    readonly IObjectFormatter<IDynamicString> _stringFormatter;
    readonly IIdGenerator _generator;
    private readonly Dictionary<Type, Func<object, IPackerFacade, byte[]>> _typeConverters;
    private readonly int _formatVersion;

    public DynamicStringGroupFormatter(IObjectFormatter<IDynamicString> stringFormatter, IIdGenerator generator
        , Dictionary<Type, Func<object, IPackerFacade, byte[]>> typeConverters, int formatVersion = 1)
    {
        _stringFormatter = stringFormatter ?? throw new ArgumentNullException(nameof(stringFormatter));
        _generator = generator ?? throw new ArgumentNullException(nameof(generator));
        _typeConverters = typeConverters;
        _formatVersion = formatVersion;

    }

    public FormatObject MakeFormattedObject(IDynamicStringGroup valueToFormat)
    {
        // The sort is ascending by value. For example, strings "On" bound to 2 and "Off" bound to
        // 0 become the children for 0 and then 2, with text "Off\nOn".
        var strings = (valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat)))
            .Strings.OrderBy(s => s.BindedVariableValue).ToList();

        // This is deferred: the children are formatted by ToList in the return statement, so their
        // ids are drawn before the group's.
        var childEntities = strings.Select(_stringFormatter.MakeFormattedObject);

        const byte dynamicStringVer2 = 0;
        var typeAttribute = new FormatAttribute(StringTypeAttributeId,
            AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(byte))),
            dynamicStringVer2.ToFormat());

        // The text is written as a string constant, type byte (13 << 3) | 1 = 105, and the string
        // converter is called with a null facade.
        var allStringsAttribute = new FormatAttribute(TextAttributerId,
            AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(string))),
            _typeConverters[typeof(string)].Invoke(string.Join("\n", strings.Select(s => s.StringValue)), null));

        var attributes = new List<FormatAttribute>()
        {
            typeAttribute,allStringsAttribute
        };

        // Version 1 gives 10; any other version gives 253.
        byte typeId = _formatVersion == 1 ? StringTypeIdVer1 : StringTypeIdVer2;

        return new FormatObject(childEntities.ToList(),
            attributes,
            typeId,
            _generator.GetNextId());
    }
}
