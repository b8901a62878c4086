/*
 * Holds two versions of the RS-485 interface model, a not-resolved interface and variable
 * descriptor, and events that report discovered references. Each interface model stores its child
 * devices, description and comment, and can turn itself into an Rs485InterfaceSnapshot tagged with
 * its scheme version or be rebuilt from one. It offers its line settings as device parameters, and
 * a value converter tied back to the model's property goes with each parameter. Each model creates
 * device models of its own version. The not-resolved classes throw on every member. The events
 * carry a unique id, a non-null target object and a field handle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElreVio.InterfaceRs485.Converters;
using ElreVio.InterfaceRs485.Properties;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;

namespace ElreVio.InterfaceRs485.Models
{
    #region Snapshot

    /// <summary>
    /// Version 2 of the RS-485 interface model. It offers mode, speed, stop bits, parity, data bits
    /// and timeout as parameters, and adds the protocol parameter in volatile mode. Its device
    /// models are Rs485DeviceModel.
    /// </summary>
    [Serializable]
    public sealed class InterfaceRs485Model : BaseInterfaceRs485Model
    {
        /// <summary>
        /// This value goes into every snapshot this class creates, so stored data records which
        /// model wrote it: 2 here, 1 for OldInterfaceRs485Model.
        /// </summary>
        private const int SchemeVersion = 2;

        #region Fields

        private readonly INodeContainerFactory _nodeContainerFactory;
        private readonly IModelInfo _parentModelInfo;
        /// <summary>
        /// Child device models, readonly as a reference but changed in place. The snapshot
        /// constructor fills it, and GetModelChildren hands it out directly.
        /// </summary>
        private readonly List<IModelInfo> _modelChildren = new List<IModelInfo>();
        private readonly string _description;
        private string _comment;
        #endregion

        #region Constructoes

        /// <summary>
        /// Builds a new interface with no children and no comment. The description comes from
        /// resources, and the parent is null unless a caller passes one.
        /// </summary>
        internal InterfaceRs485Model(
            int slotNumber,
            IModuleInterfaceHost host,
            INodeContainerFactory nodeContainerFactory, IModelInfo parentModelInfo = null): base(slotNumber,host)
        {
            _nodeContainerFactory = nodeContainerFactory;
            _parentModelInfo = parentModelInfo;
            _description = Resources.DescRS485;
        }


        /// <summary>
        /// Rebuilds the model from a snapshot: devices, description and comment come back as
        /// stored. The parent is not part of the snapshot, so ParentModelInfo returns null for
        /// models built here.
        /// </summary>
        public InterfaceRs485Model(Rs485InterfaceSnapshot snapshot, INodeContainerFactory nodeContainerFactory)
            : base(snapshot)
        {
            _modelChildren.AddRange(snapshot.Devices);
            _description = snapshot.Description;
            _comment = snapshot.Comment;
            _nodeContainerFactory = nodeContainerFactory;
        }

        #endregion


        public Rs485InterfaceSnapshot CreateSnapshot()
        {
            // ToArray gives the snapshot its own array, so later changes to the children list do
            // not change a snapshot already taken. The device objects inside are shared, not
            // copied.
            return new Rs485InterfaceSnapshot(UniqueId,SchemeVersion, _modelChildren.ToArray(),_description,_comment,_slotNumber,_mode,_protocol,_speed,_stopBitsCount,_parity,_dataBits,_timeout,_isModified);
        }

        public override string Comment
        {
            get => _comment;
            // Every assignment marks the model modified, even if the new comment equals the old
            // one.
            set
            {
                _comment = value;
                _isModified = true;
            }
        }

        public override string Description => _description;

        public override IModelInfo ParentModelInfo => _parentModelInfo;

        public override INodeContainer CreateNodeContainer(IModuleHost host)
        {
            return _nodeContainerFactory.CreateNodeContainer(this, host);
        }

        /// <summary>
        /// Copies only the comment, and writes the field directly, so this step does not set
        /// _isModified the way the Comment setter would.
        /// </summary>
        protected override void ConcreteCopyFrom(BaseInterfaceRs485Model other)
        {
            _comment = other.Comment;
        }

        public override IList<IModelInfo> GetModelChildren()
        {
            // Returns the live list, not a copy. Anything a caller adds or removes through it
            // becomes part of the next snapshot.
            return _modelChildren;
        }

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // This is an iterator, so the clear and each converter registration run only as the
            // caller enumerates. A fresh enumeration starts from an empty converter list, and one
            // stopped after two items leaves exactly two converters.
            _parameterValueConverters.Clear();

            // One slot number is worked out here and passed to every parameter this method
            // creates.
            int slotNumber = (int)_slotNumber;

            //Режим работы
            IParameter mode = parameterFactory.Create(Resources.Rs485Interf_mode, typeof(byte), slotNumber,
                Resources.Rs485Interf_modeDesc, false);
            // Each setting is written as the numeric value of its enum in invariant culture. For
            // example, a timeout of 1000 becomes "1000" on any machine locale, with no group
            // separators.
            mode.Value = ((byte)_mode).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(
                new EnumValueConverter(mode, this, nameof(Mode)));

            yield return mode;

            //Скорость
            IParameter speed = parameterFactory.Create(Resources.Rs485Interf_speed, typeof(uint), slotNumber,
                Resources.Rs485Interf_speedDesc, false);
            speed.Value = ((uint)_speed).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(new EnumValueConverter(speed, this, nameof(Speed)));

            yield return speed;

            //Количество стоп-бит
            IParameter stopBitsCount = parameterFactory.Create(Resources.Rs485Interf_stopBits, typeof(byte), slotNumber,
                Resources.Rs485Interf_stopBitsDesc, false);
            stopBitsCount.Value = ((byte)_stopBitsCount).ToString(CultureInfo.InvariantCulture);
            // Stop bits use StopBitConverter instead of the generic EnumValueConverter that the
            // other enum settings use.
            _parameterValueConverters.Add(new Converters.StopBitConverter(stopBitsCount, this, nameof(StopBitsCount)));

            yield return stopBitsCount;

            //Четность
            IParameter parity = parameterFactory.Create(Resources.Rs485Interf_parity, typeof(byte), slotNumber,
                Resources.Rs485Interf_parityDesc, false);
            parity.Value = ((byte)_parity).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(new EnumValueConverter(parity, this, nameof(Parity)));

            yield return parity;

            //Количество битов данных
            IParameter dataBits = parameterFactory.Create(Resources.Rs485Interf_dataBits, typeof(byte), slotNumber,
                Resources.Rs485Interf_dataBitsDesc, false);
            dataBits.Value = ((byte)_dataBits).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(new EnumValueConverter(dataBits, this, nameof(DataBits)));

            yield return dataBits;

            //Таймаут
            IParameter timeout = parameterFactory.Create(Resources.Rs485Interf_timeout, typeof(ushort), slotNumber,
                Resources.Rs485Interf_timeoutDesc, false);
            timeout.Value = ((ushort)_timeout).ToString(CultureInfo.InvariantCulture);
            // The timeout is handled as a plain number, so UIntValueConverter ties it to TimeOut;
            // the parameter type is ushort.
            _parameterValueConverters.Add(new UIntValueConverter(timeout, this, nameof(TimeOut)));

            yield return timeout;

            //Протокол(Визуализируем только в случае, если ведем работу в Volatile режиме)
            if (_mode == Rs485Mode.VolatileInterface)
            {
                // The protocol is offered only in VolatileInterface mode. Other modes yield five
                // parameters, and volatile mode yields six, with the protocol last.
                IParameter protocol = parameterFactory.Create(Resources.Rs485Interf_protocol, typeof(byte), slotNumber,
                    Resources.Rs485Interf_protocolDesc, false);
                protocol.Value = ((byte)_protocol).ToString(CultureInfo.InvariantCulture);
                _parameterValueConverters.Add(
                    new EnumValueConverter(protocol, this, nameof(Protocol)));

                yield return protocol;
            }
        }

        internal override BaseRs485DeviceModel CreateDeviceModel(string deviceName, INodeContainerFactory deviceNodeContainerFactory)
        {
            // An interface of this version always creates Rs485DeviceModel, both from a name and
            // from a template. The old interface creates OldRs485DeviceModel instead.
            return new Rs485DeviceModel(deviceName,this, deviceNodeContainerFactory);
        }

        internal override BaseRs485DeviceModel CreateDeviceModel(BaseRs485DeviceModel template, INodeContainerFactory deviceNodeContainerFactory)
        {
            return new Rs485DeviceModel(template, this, deviceNodeContainerFactory);
        }
    }


    #endregion

    #region NotResolved

    /// <summary>
    /// An interface model whose every member throws the not-resolved exception, so the first use of
    /// an instance fails instead of returning data.
    /// </summary>
    public sealed class NotResolvedInterfaceRs485 : IModelInfo
    {
        /// <summary>
        /// Internal, so only this assembly can create instances.
        /// </summary>
        internal NotResolvedInterfaceRs485()
        {

        }

        public bool IsModified
        {
            // Both the getter and the setter throw, so even reading or clearing the modified flag
            // fails.
            get => throw new ObjeсtWasNotResolvedException();
            set =>  throw new ObjeсtWasNotResolvedException();
        }

        public IModelInfo ParentModelInfo => throw new ObjeсtWasNotResolvedException();

        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            throw new ObjeсtWasNotResolvedException();
        }

        public IList<IModelInfo> GetModelChildren()
        {
            throw new ObjeсtWasNotResolvedException();
        }

        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            throw new ObjeсtWasNotResolvedException();
        }
    }

    #endregion

    #region OldRs485

    /// <summary>
    /// Version 1 of the RS-485 interface model. It shares the base class and the snapshot type with
    /// version 2, but offers fewer parameters and creates OldRs485DeviceModel devices.
    /// </summary>
    [Serializable]
    public sealed class OldInterfaceRs485Model : BaseInterfaceRs485Model
    {
        /// <summary>
        /// Written into snapshots so that stored data from this model can be told apart from
        /// version 2, which writes 2.
        /// </summary>
        private const int SchemeVersion = 1;


        #region Fields

        private readonly INodeContainerFactory _nodeContainerFactory;
        private readonly IModelInfo _parentModelInfo;
        private readonly List<IModelInfo> _modelChildren = new List<IModelInfo>();
        private readonly string _description;
        private string _comment;
        #endregion

        #region Constructoes

        internal OldInterfaceRs485Model(
            int slotNumber,
            IModuleInterfaceHost host,
            INodeContainerFactory nodeContainerFactory, IModelInfo parentModelInfo = null) : base(slotNumber,host)
        {
            // Set after the base constructor has run, so a newly created version 1 interface
            // starts at Sp9600 whatever the base set.
            _speed = Rs485Speed.Sp9600;
            _nodeContainerFactory = nodeContainerFactory;
            _parentModelInfo = parentModelInfo;
            _description = Resources.DescRS485;
        }


        /// <summary>
        /// Restores devices, description and comment exactly as the version 2 constructor does. The
        /// parent is again not restored and stays null.
        /// </summary>
        public OldInterfaceRs485Model(Rs485InterfaceSnapshot snapshot, INodeContainerFactory nodeContainerFactory)
            : base(snapshot)
        {
            _modelChildren.AddRange(snapshot.Devices);
            _description = snapshot.Description;
            _comment = snapshot.Comment;
            _nodeContainerFactory = nodeContainerFactory;
        }

        #endregion


        public Rs485InterfaceSnapshot CreateSnapshot()
        {
            // Same field list as the version 2 snapshot; only the scheme version differs.
            return new Rs485InterfaceSnapshot(UniqueId,SchemeVersion, _modelChildren.ToArray(), _description, _comment, _slotNumber,_mode,_protocol,_speed,_stopBitsCount,_parity,_dataBits,_timeout,_isModified);
        }

        public override string Comment
        {
            get => _comment;
            set
            {
                _comment = value;
                // Every comment assignment marks the model modified, even when the value is
                // unchanged.
                _isModified = true;
            }
        }

        public override string Description => _description;

        public override IModelInfo ParentModelInfo => _parentModelInfo;

        public override INodeContainer CreateNodeContainer(IModuleHost host)
        {
            return _nodeContainerFactory.CreateNodeContainer(this, host);
        }

        protected override void ConcreteCopyFrom(BaseInterfaceRs485Model other)
        {
            // Copies only the comment, bypassing the setter, so this step leaves the modified flag
            // untouched.
            _comment = other.Comment;
        }

        public override IList<IModelInfo> GetModelChildren()
        {
            // The live children list, so callers' changes show up in later snapshots.
            return _modelChildren;
        }

        /// <summary>
        /// The version 1 model exposes only speed and stop bits. It passes -1 as the slot number
        /// instead of _slotNumber, and like the version 2 model it rebuilds _parameterValueConverters
        /// on each enumeration.
        /// </summary>
        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            _parameterValueConverters.Clear();

            //Скорость
            IParameter speed = parameterFactory.Create(Resources.Rs485Interf_speed, typeof(uint), -1,
                Resources.Rs485Interf_speedDesc, false);
            speed.Value = ((uint)_speed).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(
                new EnumValueConverter(speed, this, ExtensionMethods.GetPropertyName(() => Speed)));
            yield return speed;

            //Количество стоп-бит
            IParameter stopBitsCount = parameterFactory.Create(Resources.Rs485Interf_stopBits, typeof(byte), -1,
                Resources.Rs485Interf_stopBitsDesc, false);
            stopBitsCount.Value = ((byte)_stopBitsCount).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(
                new StopBitConverter(stopBitsCount, this, ExtensionMethods.GetPropertyName(() => StopBitsCount)));
            yield return stopBitsCount;
        }
        internal override BaseRs485DeviceModel CreateDeviceModel(string deviceName,
            INodeContainerFactory deviceNodeContainerFactory)
        {
            // A version 1 interface always makes version 1 device models, whether it starts from a
            // name or from a template.
            return new OldRs485DeviceModel(deviceName, this, deviceNodeContainerFactory);
        }

        internal override BaseRs485DeviceModel CreateDeviceModel(BaseRs485DeviceModel template, INodeContainerFactory deviceNodeContainerFactory)
        {
            return new OldRs485DeviceModel(template, this, deviceNodeContainerFactory);
        }
    }


    #endregion

    #region Events

        /// <summary>
        /// Reports that a field of Target refers to the interface model with the given id. The
        /// field is identified by its runtime handle.
        /// </summary>
        public sealed class ReferenceToInterfaceDiscoveredEvent : DomainEvent
    {
        public Guid InterfaceModelUId { get; }
        public object Target { get; }
        public RuntimeFieldHandle FieldHandle { get; }

        public ReferenceToInterfaceDiscoveredEvent(Guid interfaceModelUId,object target, RuntimeFieldHandle fieldHandle)
        {
            // The checks run in a fixed order: a default field handle is rejected before an empty
            // Guid. Both are reported as ArgumentNullException, even though neither value is null.
            if(fieldHandle == default(RuntimeFieldHandle))
                throw new ArgumentNullException(nameof(fieldHandle));

            if(interfaceModelUId == default(Guid))
                throw new ArgumentNullException(nameof(interfaceModelUId));

            InterfaceModelUId = interfaceModelUId;
            // A null target throws, so every instance has a non-null Target.
            Target = target ?? throw new ArgumentNullException(nameof(target));
            FieldHandle = fieldHandle;

        }
    }
    /// <summary>
    /// Same shape and validation as the interface event, but for a reference to an RS-485 device
    /// model.
    /// </summary>
    public sealed class ReferenceToRs485DeviceDiscoveredEvent : DomainEvent
    {
        public Guid DeviceModelUId { get; }
        public object Target { get; }
        public RuntimeFieldHandle FieldHandle { get; }

        public ReferenceToRs485DeviceDiscoveredEvent(Guid deviceModelUId, object target, RuntimeFieldHandle fieldHandle)
        {
            // As in the interface event, the field handle is checked before the id, and both
            // failures raise ArgumentNullException.
            if (fieldHandle == default(RuntimeFieldHandle))
                throw new ArgumentNullException(nameof(fieldHandle));

            if(deviceModelUId == default(Guid))
                throw new ArgumentNullException(nameof(deviceModelUId));

            DeviceModelUId = deviceModelUId;
            Target = target ?? throw new ArgumentNullException(nameof(target));
            FieldHandle = fieldHandle;
        }
    }
    /// <summary>
    /// Reports a variable reference. Besides the id, target and field handle, it carries the
    /// reference descriptor, which must not be null.
    /// </summary>
    public sealed class ReferenceToVariableDiscoveredEvent : DomainEvent
    {
        public Guid VariableUId { get; }
        public object Target { get; }
        public RuntimeFieldHandle FieldHandle { get; }
        public Owen.ProgrammableRelay.BaseReferenceToVariableDescriptor ReferenceToVariable { get; }

        public ReferenceToVariableDiscoveredEvent(Guid variableUId, object target, RuntimeFieldHandle fieldHandle,
            Owen.ProgrammableRelay.BaseReferenceToVariableDescriptor referenceToVariable)
        {
            // Unlike the two events above, this one checks the id before the field handle.
            // Guid.Empty and default(Guid) are the same value, so the test matches theirs.
            if (variableUId == Guid.Empty)
                throw new ArgumentNullException(nameof(variableUId));

            if (fieldHandle == default(RuntimeFieldHandle))
                throw new ArgumentNullException(nameof(fieldHandle));

            VariableUId = variableUId;
            Target = target ?? throw new ArgumentNullException(nameof(target));
            FieldHandle = fieldHandle;
            ReferenceToVariable = referenceToVariable ?? throw new ArgumentNullException(nameof(referenceToVariable));
        }
    }

    #endregion

    #region ReferenceToVariable

    /// <summary>
    /// A variable descriptor and storage on which every member, getters included, throws the
    /// not-resolved exception. Reading even IsEmpty or UniqueId fails.
    /// </summary>
    public sealed class NotResolvedVariableDescriptor : Owen.ProgrammableRelay.IVariableDescriptor, Owen.ProgrammableRelay.IVariableStorage
    {
        /// <summary>
        /// Internal, so instances can only be created inside this assembly.
        /// </summary>
        internal NotResolvedVariableDescriptor()
        {
            
        }
        public Owen.General.Interfaces.IRealVariable GetVariable(Owen.ProgrammableRelay.ProgramCode program)
        {
            throw new ObjeсtWasNotResolvedException();
        }

        /// <summary>
        /// These expression-bodied getters throw on every read, so code that only inspects the
        /// object still fails.
        /// </summary>
        public string NameVariable => throw new ObjeсtWasNotResolvedException();
        public Guid UniqueId => throw new ObjeсtWasNotResolvedException();
        public Guid OwnerUniqueId => throw new ObjeсtWasNotResolvedException();
        public Owen.ProgrammableRelay.VariableType TypeVariable => throw new ObjeсtWasNotResolvedException();
        public bool IsEmpty => throw new ObjeсtWasNotResolvedException();
        public bool IsUsedInProject => throw new ObjeсtWasNotResolvedException();
        /// <summary>
        /// Adding or removing references throws as well, so no reference bookkeeping can run
        /// against this object.
        /// </summary>
        public void AddVariableReference(Owen.ProgrammableRelay.BaseReferenceToVariableDescriptor referenceToVariableDescriptor)
        {
            throw new ObjeсtWasNotResolvedException();
        }

        public int RemoveExternalReference(object target)
        {
            throw new ObjeсtWasNotResolvedException();
        }

        public void RemoveAllVariableReferences(object target)
        {
            throw new ObjeсtWasNotResolvedException();
        }

        public void RemoveVariableReference(Owen.ProgrammableRelay.BaseReferenceToVariableDescriptor reference)
        {
            throw new ObjeсtWasNotResolvedException();
        }

        /// <summary>
        /// Querying references throws instead of returning an empty sequence, so callers cannot
        /// treat this object as one that has no references.
        /// </summary>
        public IEnumerable<Owen.ProgrammableRelay.BaseReferenceToVariableDescriptor> GetReferences()
        {
            throw new ObjeсtWasNotResolvedException();
        }

        public Owen.ProgrammableRelay.BaseReferenceToVariableDescriptor FindReferenceByTarget(object target)
        {
            throw new ObjeсtWasNotResolvedException();
        }
    }

    #endregion
}
