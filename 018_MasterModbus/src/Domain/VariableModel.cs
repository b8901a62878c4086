using System;
using MasterModbus.Domain.Events;
using Owen.General;

namespace MasterModbus.Domain
{
    /// <summary>
    /// A variable the master reads from or writes to a slave device. Each Change method raises its
    /// domain event only when the value really changes.
    /// </summary>
    public sealed class VariableModel
    {
        public Guid UniqueId { get; }
        public string Name { get; private set; }
        public VariableType Type { get; private set; }
        public Register Register { get; private set; }
        public ModbusFunction Function { get; private set; }
        public Period Period { get; private set; }
        public string Comment { get; private set; }

        /// <summary>
        /// The project variable whose change starts a write; Guid.Empty when none is linked.
        /// </summary>
        public Guid VariableAsCommand { get; set; }

        public bool ByChanging { get; set; }

        /// <summary>
        /// The constructor raises no events, so building or restoring a model is never reported as
        /// a change.
        /// </summary>
        public VariableModel(Guid uniqueId, string name, VariableType type, Register register,
            ModbusFunction function, Period period, string comment)
        {
            UniqueId = uniqueId;
            Name = name;
            Type = type;
            Register = register;
            Function = function;
            Period = period;
            Comment = comment;
        }

        public void ChangeName(string name)
        {
            // Ordinal comparison, so a change in letter case alone still counts and raises the
            // event.
            if (string.Equals(Name, name, StringComparison.Ordinal))
            {
                return;
            }

            Name = name;
            // The event is raised after the field is set, so handlers already read the new name.
            DomainEvents.Raise(new VariableNameChangedEvent(UniqueId, name));
        }

        public void ChangeType(VariableType type)
        {
            if (Type == type)
            {
                return;
            }

            Type = type;
            DomainEvents.Raise(new VariableTypeChangedEvent(UniqueId, type));
        }

        public void ChangeRegister(Register register)
        {
            if (Register.Equals(register))
            {
                return;
            }

            Register = register;
            DomainEvents.Raise(new RegisterChangedEvent(UniqueId, register));
        }

        public void ChangeFunction(ModbusFunction function)
        {
            if (Function == function)
            {
                return;
            }

            Function = function;
            DomainEvents.Raise(new ModbusFunctionChangedEvent(UniqueId, function));
        }

        public void ChangePeriod(Period period)
        {
            // Period.Equals decides whether there is a change, so an equal period raises no
            // PeriodChangedEvent.
            if (Period.Equals(period))
            {
                return;
            }

            Period = period;
            DomainEvents.Raise(new PeriodChangedEvent(UniqueId, period));
        }

        public void ChangeComment(string comment)
        {
            if (string.Equals(Comment, comment, StringComparison.Ordinal))
            {
                return;
            }

            Comment = comment;
            DomainEvents.Raise(new VariableCommentChangedEvent(UniqueId, comment));
        }
    }
}
