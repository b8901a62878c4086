/*
 * Formats one transition by variable as a childless object with a fixed type id. Its three
 * attributes are a constant action-type byte, a reference to the target screen's id, and a
 * reference to the variable's id. Both ids are looked up in the shared entities manager, so the
 * target screen and the variable must already be known there when this runs.
 */
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    internal class ScreenTransitionFormatter:IObjectFormatter<ITransitionByVariable>
    {
        private const byte ScreenTransitionTypeValue = 6;
        private const byte ActionTypeAttributeId = 1;
        private const byte ReferenceToScreenAttributeId = 2;
        private const byte ReferenceToVariableAttributeId = 3;
        private const byte ObjectTypeId = 23;
        private readonly IIdGenerator _idGenerator;
        private readonly ICommonVisualizationEntitiesManager _manager;

        public ScreenTransitionFormatter(IIdGenerator idGenerator
            ,ICommonVisualizationEntitiesManager manager)
        {
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
        }

        /// <summary>
        /// The instance id is requested before the attributes are built. Manager lookups that throw
        /// therefore still consume a generator id.
        /// </summary>
        public FormatObject MakeFormattedObject(ITransitionByVariable valueToFormat)
        {
            var instanceId = _idGenerator.GetNextId();
            var attributes = CreateAttributes(valueToFormat);
            // A transition never has child objects, so an empty list with zero capacity is passed.
            return new FormatObject(new List<FormatObject>(0), attributes, ObjectTypeId, instanceId);
        }

        private List<FormatAttribute> CreateAttributes(ITransitionByVariable valueToFormat)
        {
            // The action-type attribute is a constant single byte, described by this type byte.
            var byteSize = AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                AttributeFormatter.GetValueTypeBinary(typeof(byte)));
            var actionTypeAttribute = new FormatAttribute(ActionTypeAttributeId, byteSize, new byte[] { ScreenTransitionTypeValue });
            // The target screen is stored as a VidRefernceType reference holding the manager's
            // screen id bytes.
            var referenceToScreen = new FormatAttribute(ReferenceToScreenAttributeId, AttributeFormatter.VidRefernceType,
                BitConverter.GetBytes(
                    _manager.GetScreenId(valueToFormat.Target.Id)));
            // The variable reference uses VariableRefernceType, the value type that the screen
            // formatters count when they scan for variable references.
            var referenceToVariable = new FormatAttribute(ReferenceToVariableAttributeId, AttributeFormatter.VariableRefernceType,
                BitConverter.GetBytes(
                    _manager.GetVariableId(valueToFormat.Variable.Id)));

            var attributes = new List<FormatAttribute>() { actionTypeAttribute, referenceToScreen, referenceToVariable };
            return attributes;
        }
    }
}
