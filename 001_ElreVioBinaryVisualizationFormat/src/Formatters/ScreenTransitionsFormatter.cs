/*
 * Wraps all transitions by variable of one screen into a single group object. Every transition is
 * formatted by the injected transition formatter and becomes a child. The group carries one
 * constant byte attribute holding the group kind. The object type id depends on the requested
 * output format version.
 */
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    class ScreenTransitionsFormatter : IObjectFormatter<IEnumerable<ITransitionByVariable>>
    {
        private const byte ActionGroupTypeId = 252;
        private const byte ActionTypeAttributeId = 1;
        private const byte ScreenTransitionsGroupTypeValue = 0;
        private readonly IIdGenerator _idGenerator;
        private readonly IObjectFormatter<ITransitionByVariable> _transitionFormatter;
        private readonly int _formatVersion;

        /// <param name="formatVersion">Версия выходного формата.</param>
        public ScreenTransitionsFormatter(IIdGenerator idGenerator, IObjectFormatter<ITransitionByVariable> transitionFormatter, int formatVersion = 1)
        {
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _transitionFormatter = transitionFormatter ?? throw new ArgumentNullException(nameof(transitionFormatter));
            _formatVersion = formatVersion;
        }

        /// <summary>
        /// The transitions are formatted first. The group's instance id is requested only after all
        /// children have their ids. An empty input gives a group with no children.
        /// </summary>
        public FormatObject MakeFormattedObject(IEnumerable<ITransitionByVariable> valueToFormat)
        {
            var transitions = valueToFormat.Select(_transitionFormatter.MakeFormattedObject).ToList();
            var byteSize = AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                AttributeFormatter.GetValueTypeBinary(typeof(byte)));
            const byte StandardTransitionGroupTypeId= 23;
            var attributes = new List<FormatAttribute>()
                {new FormatAttribute(ActionTypeAttributeId, byteSize, new byte[] { ScreenTransitionsGroupTypeValue })};
            // Example: formatVersion 1 gives type 23. Any other value, such as 0 or 2, gives 252.
            var groupType = _formatVersion == 1 ? StandardTransitionGroupTypeId : ActionGroupTypeId;
            return new FormatObject(transitions, attributes, groupType, _idGenerator.GetNextId());
        }
    }
}
