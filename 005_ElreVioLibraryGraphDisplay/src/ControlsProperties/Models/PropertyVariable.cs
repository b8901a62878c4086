using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Classes;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.Models
{
    /// <summary>
    /// A property bound to one variable of the user program (EmptyVariable while unbound); binding and
    /// unbinding are told to the references manager, which tells the host.
    /// </summary>
    public class PropertyVariable : BasePropertyElement, IVariableProperty
    {
        /// <summary>
        /// The first allowed type is the property's type. With no allowed types, it is the default
        /// VariableType.
        /// </summary>
        public PropertyVariable(string name, bool isReadWriteBinding, params VariableType[] allowedTypes)
            : base(name, allowedTypes.FirstOrDefault(), EmptyVariable.Instance)
        {
            AllowedTypes = allowedTypes;
            IsReadWriteBinding = isReadWriteBinding;
        }

        public IEnumerable<VariableType> AllowedTypes { get; }

        public bool IsReadWriteBinding { get; }

        /// <summary>
        /// An unbound property (EmptyVariable) yields no Id.
        /// </summary>
        public IEnumerable<Guid> VariablesIds => Value is IVariable v && !v.IsEmpty ? v.Id.ToEnumerable() : Enumerable.Empty<Guid>();

        /// <summary>
        /// Read-only when the property is not read-write or when its owner sets its bindings to
        /// read-only.
        /// </summary>
        internal bool IsReadOnlyBinding => !IsReadWriteBinding || Owner?.IsSetsVariableBindingToReadonly == true;

        internal string PathToVariable => $"{Owner?.Title}.{DisplayName}";

        public override bool IsValueDefault() => !VariablesIds.Any();

        internal override void SendReferences(bool added) => Send(Value as IVariable, added);

        protected override void OnValueSet(object oldValue, object newValue, bool notifyReferences)
        {
            // Rebinding the same variable sends nothing; otherwise it would send a removal and
            // then an addition.
            if (!notifyReferences || Equals(oldValue, newValue))
                return;
            Send(oldValue as IVariable, false);
            Send(newValue as IVariable, true);
        }

        private void Send(IVariable variable, bool added)
        {
            // Null and empty variables are never referenced, so binding to or from one sends only
            // the other message.
            if (variable == null || variable.IsEmpty)
                return;
            if (added)
                Messenger.Default.Send(new ReferenceToVariableAddedMessage(variable, Id, IsReadOnlyBinding, PathToVariable));
            else
                Messenger.Default.Send(new ReferenceToVariableRemovedMessage(variable.Id, Id));
        }
    }
}
