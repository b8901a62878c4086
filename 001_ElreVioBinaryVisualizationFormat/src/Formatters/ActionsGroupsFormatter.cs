/*
 * Builds the action collection object, type id 22, whose children are the formatted action groups.
 * As each group is formatted, its instance id is recorded with the entities manager.
 * AttributeFormatter later reads that id back through GetActionGroupId when a control property
 * refers to the group.
 */
namespace ElreVio.BinaryVisualizationFormat.Formatters;

using ElreVio.BinaryVisualizationFormat.Interfaces;
using GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

internal class ActionsGroupsFormatter : IObjectFormatter<IEnumerable<IActionGroup>>
{
    private const int ActionCollectionId = 22;

    private readonly IObjectFormatter<IActionGroup> _groupsFormatter;
    private readonly IIdGenerator _idGenerator;
    private readonly ICommonVisualizationEntitiesManager _entitiesManager;

    public ActionsGroupsFormatter(IObjectFormatter<IActionGroup> groupsFormatter,
        IIdGenerator idGenerator, ICommonVisualizationEntitiesManager entitiesManager)
    {
        _groupsFormatter = groupsFormatter ?? throw new ArgumentNullException(nameof(groupsFormatter));
        _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
        _entitiesManager = entitiesManager ?? throw new ArgumentNullException(nameof(entitiesManager));
    }

    public FormatObject MakeFormattedObject(IEnumerable<IActionGroup> valueToFormat)
    {
        IEnumerable<IActionGroup> actionGroups = valueToFormat ?? throw new ArgumentNullException(nameof(valueToFormat));

        // ConvertAndRegisterGroups is lazy, so this ToList is what formats and registers the
        // groups. It does so before the collection draws its own id.
        return new FormatObject(ConvertAndRegisterGroups(actionGroups).ToList(), new List<FormatAttribute>(), ActionCollectionId, _idGenerator.GetNextId());
    }

    private IEnumerable<FormatObject> ConvertAndRegisterGroups(IEnumerable<IActionGroup> actionGroups)
    {
        // Groups with no actions are skipped and never registered. This matches
        // AttributeFormatter, which writes no reference for an empty group.
        foreach (IActionGroup group in actionGroups.Where(a => a.Actions.Any()))
        {
            FormatObject childEntity = _groupsFormatter.MakeFormattedObject(group);
            _entitiesManager.AddActionGroupWithId(group, childEntity.InstanceId);
            yield return childEntity;
        }
    }
}
