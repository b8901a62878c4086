/*
 * Turns one action into a format object of type 23 that has no children and two attributes: a byte
 * type code and a reference to the action's target. A screen transition refers to the screen's id
 * from the entities manager. Every other kind refers to the variable's id from that manager. Each
 * call draws a new instance id from the shared generator.
 */
namespace ElreVio.BinaryVisualizationFormat.Formatters;

using ElreVio.BinaryVisualizationFormat.Interfaces;
using GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;

internal class ActionFormatter : IObjectFormatter<IAction>
{
    /// <summary>
    /// ActionsGroupFormatter also uses this as the group's type id when the format version is 1.
    /// </summary>
    public const byte ActionTypeId = 23;
    public const int ActionTypeAttribute = 1;

    private const int ActionScreenAttribute = 2;
    private const int ActionVariableAttribute = 3;

    private readonly IIdGenerator _idGenerator;
    private readonly ICommonVisualizationEntitiesManager _manager;

    public ActionFormatter(IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager)
    {
        _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
        _manager = manager ?? throw new ArgumentNullException(nameof(manager));
    }

    public FormatObject MakeFormattedObject(IAction valueToFormat)
    {
        IAction action = valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat));

        // Only ScreenTransition takes the screen path. Every other type goes to the variable path,
        // which throws for anything it cannot map.
        var attributes = action.Type == ActionType.ScreenTransition
            ? CreateScreenAttributes(action.TargetId)
            : CreateVariableAttributes(action.TargetId, action.Type);

        return new FormatObject(new List<FormatObject>(), attributes, ActionTypeId, _idGenerator.GetNextId());
    }

    private List<FormatAttribute> CreateScreenAttributes(Guid targetId)
    {
        byte[] screenIdBytes = BitConverter.GetBytes(_manager.GetScreenId(targetId));
        // The type value written here is 1, the value of ActionTypeAttribute, which sets screen
        // transitions apart from the variable codes 2 to 5.
        var typeAttribute = CreateTypeAttribute(ActionTypeAttribute);
        var screenAttribute = new FormatAttribute(ActionScreenAttribute, AttributeFormatter.VidRefernceType, screenIdBytes);
        return new List<FormatAttribute>()
        {
            typeAttribute,screenAttribute,
        };
    }

    private List<FormatAttribute> CreateVariableAttributes(Guid targetId, ActionType type)
    {
        // HasFlag is true when all of type's bits lie within the combined mask. A combination of
        // these flags therefore gets past this check and is then refused by the switch default
        // below.
        if ((ActionType.Reset | ActionType.Write | ActionType.Rising | ActionType.Falling).HasFlag(type) == false)
        {
            throw new ArgumentException(type.ToString());
        }

        byte GetActionTypeByte()
        {
            return type switch
            {
                ActionType.Rising => 4,
                ActionType.Falling => 3,
                ActionType.Write => 2,
                ActionType.Reset => 5,
                _ => throw new ArgumentException(type.ToString()),
            };
        }

        byte[] idBytes = BitConverter.GetBytes(_manager.GetVariableId(targetId));
        var typeAttribute = CreateTypeAttribute(GetActionTypeByte());
        var variableAttribute = new FormatAttribute(ActionVariableAttribute, AttributeFormatter.VariableRefernceType, idBytes);
        return new List<FormatAttribute>()
        {
            typeAttribute,variableAttribute,
        };
    }

    private static FormatAttribute CreateTypeAttribute(byte actionTypeValue)
    {
        // Packs constant kind 1 with the byte value code 3, giving (3 << 3) | 1 = 25, so the
        // payload is read as one constant byte.
        byte attribute = AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType, AttributeFormatter.GetValueTypeBinary(typeof(byte)));
        return new FormatAttribute(ActionTypeAttribute, attribute, new byte[] { actionTypeValue });
    }
}
