/*
 * Turns one variable into a FormatObject with no children and two attributes: a one-byte type code
 * and a two-byte memory offset. The type ids come from the types repository by name, the offset
 * from the address calculator, and the object id from the entities manager by the variable's Guid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    internal class VariablesFormatter : IObjectFormatter<IVariable>
    {
        private readonly ICommonVisualizationEntitiesManager _variableManager;
        private readonly IMemoryAddressCalculator _memoryCalc;
        private readonly IVisualizationTypesRepository _idRepository;

        /// <summary>
        /// Type codes written as the one-byte Type attribute; a type missing from this table makes
        /// the lookup below throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<VariableType, byte> _varTypeIdTable = new Dictionary<VariableType, byte>
        {
            {VariableType.BOOL, 1 },
            {VariableType.STRING, 3 },
            {VariableType.USINT, 4 },
            {VariableType.INT, 5 },
            {VariableType.EMPTY, 0 }
        };

        public VariablesFormatter(ICommonVisualizationEntitiesManager variableManager, IMemoryAddressCalculator memoryCalc, IVisualizationTypesRepository idRepository)
        {
            _variableManager = variableManager ?? throw new ArgumentNullException(nameof(variableManager));
            _memoryCalc = memoryCalc ?? throw new ArgumentNullException(nameof(memoryCalc));
            _idRepository = idRepository ?? throw new ArgumentNullException(nameof(idRepository));
        }

        public FormatObject MakeFormattedObject(IVariable variable)
        {
            // Empty variables skip the calculator and get ushort.MaxValue (65535) as their offset.
            var varOffset = variable.IsEmpty ? ushort.MaxValue : _memoryCalc.GetVariableOffset(variable);

            // BitConverter writes the offset in host byte order, so on a little-endian host the
            // offset 0x0102 becomes bytes 02 01.
            var attributes = new List<FormatAttribute>
            {
                new FormatAttribute(_idRepository.GetAttributeTypeId("Variable", "Type"), (byte)DataType.UINT8, new[] { _varTypeIdTable[variable.Type] }),
                new FormatAttribute(_idRepository.GetAttributeTypeId("Variable", "Offset"), (byte)DataType.UINT16, BitConverter.GetBytes(varOffset))
            };
            return new FormatObject(new List<FormatObject>(),
                attributes,
                _idRepository.GetObjectTypeId("Variable"),
                _variableManager.GetVariableId(variable.Id)
            );
        }
    }
}
