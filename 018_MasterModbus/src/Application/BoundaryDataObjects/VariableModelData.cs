/*
 * Immutable view of one variable for code outside the domain. The public constructor takes every
 * field directly. The internal one flattens a VariableModel, pulling the register address, bit
 * number and register count out of its Register and turning a disabled polling period into -1.
 * IVariableComponent hands this type out and accepts it back when variables are added.
 */
using System;
using MasterModbus.Domain;
namespace MasterModbus.Application.BoundaryDataObjects
{
    public sealed class VariableModelData
    {
        public Guid UniqueId { get; }
        public string Name { get; }
        public VariableType Type { get; }
        public uint Register { get; }
        public ModbusFunction Function { get; }
        public int Period { get; }
        public string Comment { get; }
        public uint Bit { get; }
        public Guid VariableAsCommand { get; }
        public bool ByChanging { get; }
        public int RegisterCount { get; }

        public VariableModelData(Guid uniqueId, string name, VariableType type,
            uint register, ModbusFunction function, int period, string comment, uint bit,
            Guid variableAsCommand, bool byChanging, int registerCount)
        {
            UniqueId = uniqueId;
            Name = name;
            Type = type;
            Register = register;
            Function = function;
            Period = period;
            Comment = comment;
            Bit = bit;
            VariableAsCommand = variableAsCommand;
            ByChanging = byChanging;
            RegisterCount = registerCount;
        }

        /// <summary>
        /// A null model throws ArgumentNullException before any field is read.
        /// </summary>
        internal VariableModelData(VariableModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            UniqueId = model.UniqueId;
            Name = model.Name;
            Type = model.Type;
            Register = model.Register.Address;
            Comment = model.Comment;
            Function = model.Function;
            // A disabled period becomes -1 whatever value it stores, while an enabled period of
            // 500 is copied as 500.
            Period = model.Period.Disabled ? -1 : model.Period.Value;
            Bit = model.Register.BitNumber;
            VariableAsCommand = model.VariableAsCommand;
            ByChanging = model.ByChanging;
            RegisterCount = model.Register.Count;
        }
    }
}
