/*
 * Formats the dynamic string groups into one collection object. Each group is formatted in input
 * order and becomes a child. Its resulting instance id is registered in the shared manager, so
 * later lookups for that group resolve to the same id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    internal class StringsCollectionFormatter : IObjectFormatter<IEnumerable<IDynamicStringGroup>>
    {
        private const byte StringCollectionTypeId = 5;
        private readonly IObjectFormatter<IDynamicStringGroup> _stringGroupFormatter;
        private readonly ICommonVisualizationEntitiesManager _manager;
        private readonly IIdGenerator _generator;

        public StringsCollectionFormatter(IObjectFormatter<IDynamicStringGroup> stringGroupFormatter, ICommonVisualizationEntitiesManager manager,
            IIdGenerator generator)
        {
            _stringGroupFormatter = stringGroupFormatter ?? throw new ArgumentNullException(nameof(stringGroupFormatter));
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
            _generator = generator ?? throw new ArgumentNullException(nameof(generator));
        }

        public FormatObject MakeFormattedObject(IEnumerable<IDynamicStringGroup> valueToFormat)
        {
            // A null argument raises ArgumentNullException. Otherwise the input is materialized
            // once, so it is enumerated a single time.
            var stringGroups = valueToFormat?.ToList() ?? throw new ArgumentNullException(nameof(valueToFormat));
            var formatters = new List<FormatObject>();

            foreach (var stringGroup in stringGroups)
            {
                var formattedGroup = _stringGroupFormatter.MakeFormattedObject(stringGroup);
                // Registration happens right after each group is formatted, before the next group.
                // A group formatter that throws leaves the earlier groups registered.
                _manager.AddStringGroupWithId(stringGroup, formattedGroup.InstanceId);
                formatters.Add(formattedGroup);
            }

            // The collection carries no attributes. Its id is requested after every group has
            // received one.
            return new FormatObject(formatters, new List<FormatAttribute>(), StringCollectionTypeId, _generator.GetNextId());
        }
    }
}
