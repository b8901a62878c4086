/*
 * Builds one format object that holds both screen transitions and action groups. The screen list
 * is materialized once and passed to the transitions formatter. Every IActionGroup value found
 * among the screens' interactive element properties then goes to the actions formatter. The
 * children of both results are concatenated, transitions first, under the transitions object's
 * type id and instance id; the actions object's own instance id is discarded.
 */
namespace ElreVio.BinaryVisualizationFormat.Formatters;

using GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

internal class ActionsCollectionFormatter : IObjectFormatter<IEnumerable<IGraphicScreen>>
{
    private readonly IObjectFormatter<IEnumerable<IGraphicScreen>> _transitionsFormatter;
    private readonly IObjectFormatter<IEnumerable<IActionGroup>> _actionsFormatter;

    public ActionsCollectionFormatter(IObjectFormatter<IEnumerable<IGraphicScreen>> transitionsFormatter,
        IObjectFormatter<IEnumerable<IActionGroup>> actionsFormatter)
    {
        _transitionsFormatter = transitionsFormatter ?? throw new ArgumentNullException(nameof(transitionsFormatter));
        _actionsFormatter = actionsFormatter ?? throw new ArgumentNullException(nameof(actionsFormatter));
    }

    public FormatObject MakeFormattedObject(IEnumerable<IGraphicScreen> valueToFormat)
    {
        var screens = valueToFormat.ToList();

        FormatObject transitionsFormatted = _transitionsFormatter.MakeFormattedObject(screens);

        var actions = screens.SelectMany(s => s.InteractiveElements).SelectMany(c => c.Properties).Select(p => p.Value).OfType<IActionGroup>();

        FormatObject actionsFormatted = _actionsFormatter.MakeFormattedObject(actions);

        // The merge keeps only the transitions object's type id, so the two results must agree; a
        // mismatch throws InvalidOperationException.
        if (transitionsFormatted.TypeId != actionsFormatted.TypeId)
        {
            throw new InvalidOperationException();
        }

        return new FormatObject(transitionsFormatted.ChildFormatObjects
                .Concat(actionsFormatted.ChildFormatObjects)
                .ToList(),
            new List<FormatAttribute>(0),
            transitionsFormatted.TypeId,
            transitionsFormatted.InstanceId
            );

    }
}
