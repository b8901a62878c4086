/*
 * Turns one action group into a format object whose children are its actions, ordered by
 * descending action type. It attaches one byte type attribute with value zero. The type id depends
 * on the format version given at construction. Child ids come from the generator before the
 * group's own id, because ToList runs before GetNextId.
 */
namespace ElreVio.BinaryVisualizationFormat.Formatters;

using ElreVio.BinaryVisualizationFormat.Interfaces;
using GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

internal class ActionsGroupFormatter : IObjectFormatter<IActionGroup>
{
    private const byte ActionGroupTypeId = 252;
    private const int _actionListType = 0;

    private readonly IObjectFormatter<IAction> _actionFormatter;
    private readonly IIdGenerator _idGenerator;
    private readonly int _formatVersion;

    public ActionsGroupFormatter(IObjectFormatter<IAction> actionFormatter, IIdGenerator idGenerator, int formatVersion = 1)
    {
        _actionFormatter = actionFormatter ?? throw new ArgumentNullException(nameof(actionFormatter));
        _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
        _formatVersion = formatVersion;
    }

    public FormatObject MakeFormattedObject(IActionGroup valueToFormat)
    {
        var actionGroup = valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat));

        List<FormatObject> childEntities = actionGroup.Actions.OrderByDescending(a => a.Type).Select(_actionFormatter.MakeFormattedObject).ToList();

        byte atrributeValue = AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(byte)));
        // new byte[1] is a one-byte payload of 0, typed as a constant byte (type byte 25), under
        // the same attribute id an action uses for its type.
        var typeAttribute = new FormatAttribute(ActionFormatter.ActionTypeAttribute, atrributeValue, new byte[1]);

        // Version 1 reuses the single-action type id 23; any other version uses 252.
        byte typeId = _formatVersion == 1 ? ActionFormatter.ActionTypeId : ActionGroupTypeId;

        return new FormatObject(childEntities, new List<FormatAttribute> { typeAttribute }, typeId, _idGenerator.GetNextId());
    }
}
