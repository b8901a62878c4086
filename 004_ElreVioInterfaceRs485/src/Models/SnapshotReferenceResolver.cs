using System;
using System.Collections.Generic;
using System.Reflection;
using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.InterfaceRs485.Models
{
    /// <summary>
    /// Handles the Discovered events that models built from snapshots raise while this resolver is
    /// registered (until it is disposed). Resolve then writes into each announced field the object
    /// found under its Guid; a variable found also gets the reference that the event carries.
    /// Fields whose object is not found keep what the snapshot constructor put there.
    /// </summary>
    internal sealed class SnapshotReferenceResolver : IDisposable
    {
        private readonly List<ReferenceToInterfaceDiscoveredEvent> _interfaceEvents = new List<ReferenceToInterfaceDiscoveredEvent>();
        private readonly List<ReferenceToRs485DeviceDiscoveredEvent> _deviceEvents = new List<ReferenceToRs485DeviceDiscoveredEvent>();
        private readonly List<ReferenceToVariableDiscoveredEvent> _variableEvents = new List<ReferenceToVariableDiscoveredEvent>();
        private readonly IDisposable _registration;

        public SnapshotReferenceResolver()
        {
            _registration = DomainEvents.RegisterHandler<ReferenceToInterfaceDiscoveredEvent>(_interfaceEvents.Add)
                .Union(DomainEvents.RegisterHandler<ReferenceToRs485DeviceDiscoveredEvent>(_deviceEvents.Add))
                .Union(DomainEvents.RegisterHandler<ReferenceToVariableDiscoveredEvent>(_variableEvents.Add));
        }

        /// <param name="find">The interface, device or variable descriptor with the Guid, or null.</param>
        public void Resolve(Func<Guid, object> find)
        {
            foreach (var ev in _interfaceEvents)
            {
                SetField(ev.Target, ev.FieldHandle, find(ev.InterfaceModelUId) as BaseInterfaceRs485Model);
            }
            foreach (var ev in _deviceEvents)
            {
                SetField(ev.Target, ev.FieldHandle, find(ev.DeviceModelUId) as BaseRs485DeviceModel);
            }
            foreach (var ev in _variableEvents)
            {
                if (find(ev.VariableUId) is IVariableDescriptor variableDescriptor)
                {
                    SetField(ev.Target, ev.FieldHandle, variableDescriptor);
                    variableDescriptor.AddVariableReference(ev.ReferenceToVariable);
                }
            }
            _interfaceEvents.Clear();
            _deviceEvents.Clear();
            _variableEvents.Clear();
        }

        public void Dispose()
        {
            _registration.Dispose();
        }

        private static void SetField(object target, RuntimeFieldHandle fieldHandle, object value)
        {
            if (value != null)
            {
                FieldInfo.GetFieldFromHandle(fieldHandle).SetValue(target, value);
            }
        }
    }
}
