/*
 * Builds the collection of per-screen transition groups. It must run before the screens are
 * formatted. For each screen with at least one transition by variable, the transitions are
 * formatted into a group, and the group's instance id is registered in the shared manager under
 * that screen. ScreenFormatter later reads that id back to add its transitions reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    class ScreensTransitionsGroupFormatter : IObjectFormatter<IEnumerable<IGraphicScreen>>
    {
        private const byte ScreenTransitionCollectionTypeId = 22;
        private readonly IIdGenerator _idGenerator;
        private readonly ICommonVisualizationEntitiesManager _manager;
        private readonly IObjectFormatter<IEnumerable<ITransitionByVariable>> _groupsFormatter;

        public ScreensTransitionsGroupFormatter(IIdGenerator idGenerator, ICommonVisualizationEntitiesManager manager,
            IObjectFormatter<IEnumerable<ITransitionByVariable>> groupsFormatte)
        {
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
            _groupsFormatter = groupsFormatte ?? throw new ArgumentNullException(nameof(groupsFormatte));
        }

        /// <summary>
        /// The input is enumerated exactly once. Screens are handled in input order, so the groups
        /// appear in the same order as their screens.
        /// </summary>
        public FormatObject MakeFormattedObject(IEnumerable<IGraphicScreen> valueToFormat)
        {
            var formattedTransitionsForScreens = new List<FormatObject>();
            foreach (var screen in valueToFormat)
            {
                var transitions = screen.Transitions.OfType<ITransitionByVariable>().ToList();
                // Screens without transitions by variable get no group and no manager entry.
                // ScreenFormatter skips its lookup for them by the same test.
                if (transitions.Any())
                {
                    var formattedTransitionGroup = _groupsFormatter.MakeFormattedObject(transitions);
                    formattedTransitionsForScreens.Add(formattedTransitionGroup);
                    // The group's instance id is registered only after the group has been
                    // formatted, because the id is read from the finished object.
                    _manager.AddIdForScreensTransitions(screen, formattedTransitionGroup.InstanceId);
                }
            }

            // The collection object has no attributes. Its id is requested after all groups have
            // been formatted.
            return new FormatObject(formattedTransitionsForScreens, new List<FormatAttribute>(0), ScreenTransitionCollectionTypeId,
                _idGenerator.GetNextId());
        }
    }
}
