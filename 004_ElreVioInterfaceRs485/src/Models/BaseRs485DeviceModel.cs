/*
 * Models a device on an RS-485 interface: its address, mode, byte and register order, polling
 * timing, variable list, and two optional links to project variables for status and polling
 * enable. A device is built in one of four ways: fresh under an interface, copied from a template
 * device, rebuilt from an Rs485DeviceSnapshot, or restored through ISerializable. Clone goes
 * through CreateSnapshot and picks the concrete subclass by the snapshot's scheme version. When
 * built from a snapshot, the parent and descriptor links hold placeholders, and deferred domain
 * events carry the id and field handle needed to fill them in. DeviceMetaData holds the name,
 * description, image and variable list saved with a device or captured into a template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Exceptions;
using Owen.ProgrammableRelay.Interfaces;
using ElreVio.InterfaceRs485.Properties;
using Owen.General;
using Owen.General.Interfaces;
using ElreVio.InterfaceRs485.Views;
using System.Runtime.Serialization;

namespace ElreVio.InterfaceRs485.Models
{
    /// <summary>
    /// Abstract base for RS-485 devices. Clone and GetSchemeVersion recognise two subclasses:
    /// OldRs485DeviceModel as scheme version 1 and Rs485DeviceModel as version 2. Any other
    /// subclass makes both throw NotSupportedException.
    /// </summary>
    [Serializable]
    public abstract class BaseRs485DeviceModel : IRs485DeviceInfo, IVariableDescriptorContainer, IModelInfo, IModbusDeviceInfo, ISerializable, ICloneable
    {
        /// <summary>
        /// Raised after AddVariableModel appends a variable. Handlers are not part of serialized
        /// state, so a restored device starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ActionEventArgs<IRs485VariableInfo>>? VariableAdded;
        /// <summary>
        /// Raised by RemoveVariableModel after the list removal is attempted.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ActionEventArgs<IRs485VariableInfo>>? VariableRemoved;

        /// <summary>
        /// Assigned through UpdateUniqueId, which keeps the metadata id equal to it. The snapshot
        /// constructor assigns it directly and takes the metadata id from the snapshot.
        /// </summary>
        private Guid _deviceId;
        /// <summary>
        /// Defaults for a fresh device: address 16, elder byte forward on, and elder register
        /// forward off.
        /// </summary>
        protected uint _address = 16;
        protected Rs485Mode _mode;
        protected bool _isElderRegForward;
        protected bool _isElderByteForward = true;

        /// <summary>
        /// Variables in insertion order. CreateSnapshot casts every item to Rs485VariableModel, so
        /// a variable of another type makes CreateSnapshot and Clone throw.
        /// </summary>
        protected List<IRs485VariableInfo> _variables;

        /// <summary>
        /// Defaults for a fresh device: polling 100, timeout 100 and 3 attempts.
        /// </summary>
        protected uint _polling = 100;
        protected uint _timeOut = 100;
        protected uint _attempts = 3;

        private string? _comment;
        protected const string PropertyEldRegFwdName = "IsElderRegForward";
        protected const string PropertyEldByteFwdName = "IsElderByteForward";
        protected const string PropertyAttemptsName = "Attempts";
        protected const string PropertyPollingName = "Polling";
        protected const string PropertyTimeoutName = "TimeOut";
        /// <summary>
        /// These two names are the keys SetVariableDescriptor accepts and the property names
        /// recorded in the references this device adds to descriptors.
        /// </summary>
        protected const string PropertyEnablePollingDescriptorName = "EnablePollingVariableDescriptor";
        protected const string PropertyStatusDescriptorName = "StatusVariableDescriptor";

        /// <summary>
        /// Optional links to project variables; null or an empty descriptor means no link. A
        /// descriptor set through the property setters carries a reference back to this device.
        /// </summary>
        private IVariableDescriptor? _statusVariableDescriptor;
        private IVariableDescriptor? _enablePollingVariableDescriptor;


        /// <summary>
        /// Родительская модель интерфейса rs485
        /// </summary>
        protected IModelInfo? _parentModelInfo;

        /// <summary>
        /// Builds the tree node for this device. Clones receive the same factory, and GetObjectData
        /// writes it into the serialization data.
        /// </summary>
        private readonly INodeContainerFactory _nodeContainerFactory;

        /// <summary>
        /// Every property setter sets this flag. Every constructor leaves it false, even though
        /// CreateSnapshot and GetObjectData both record its value.
        /// </summary>
        private bool _isModified;


        protected DeviceMetaData _metaData;
        public DeviceMetaData MetaData => _metaData;

        /// <summary>
        /// Creates a new device with a fresh id under interfaceModel. The mode is chosen opposite
        /// to the interface: Slave when the interface is Master, otherwise Master.
        /// </summary>
        protected BaseRs485DeviceModel(string deviceName, BaseInterfaceRs485Model interfaceModel, INodeContainerFactory devicePresenterFactory)
        {
            _metaData = new DeviceMetaData();

            UpdateUniqueId(Guid.NewGuid());
            _metaData.Name = deviceName;
            
            _nodeContainerFactory = devicePresenterFactory;

            _parentModelInfo = interfaceModel;

            _mode = interfaceModel.Mode == Rs485Mode.Master ? Rs485Mode.Slave : Rs485Mode.Master;

            _variables = new List<IRs485VariableInfo>();

            _parameterValueConverters = new List<ParameterValueBaseConverter>();
        }

        /// <summary>
        /// The new device takes its mode from interfaceModel rather than from the template. It
        /// starts with an empty variable list and no descriptor links, since neither is copied from
        /// the template.
        /// </summary>
        protected BaseRs485DeviceModel(BaseRs485DeviceModel template, BaseInterfaceRs485Model interfaceModel, INodeContainerFactory devicePresenterFactory) 
            : this(template.Name, interfaceModel, devicePresenterFactory)
        {
            // The template's metadata is copied through a snapshot. This replaces the fresh
            // metadata created by the chained constructor, and the copy is then given the new
            // device id.
            _metaData = new DeviceMetaData(template._metaData.CreateSnapshot());
            UpdateUniqueId(_deviceId);

            _address = template._address;
            _polling = template._polling; 
            _timeOut = template._timeOut; 
            _attempts = template._attempts;
            _isElderByteForward = template._isElderByteForward;
            _isElderRegForward = template._isElderRegForward;
            _comment = template._comment;
        }
        /// <summary>
        /// Rebuilds a device from a snapshot and keeps the snapshot's id. The snapshot stores the
        /// parent and both descriptors only as ids. Each non-empty id therefore gets a placeholder
        /// object plus a deferred domain event carrying the id, this device, and the handle of the
        /// private field to fill in later.
        /// </summary>
        protected BaseRs485DeviceModel(Rs485DeviceSnapshot snapshot, INodeContainerFactory devicePresenterFactory)
        {
            _deviceId = snapshot.UniqueId;
            _metaData = new DeviceMetaData(snapshot.MetaData);

            _nodeContainerFactory = devicePresenterFactory;
            _address = snapshot.Address;
            _polling = snapshot.Polling;
            _timeOut = snapshot.TimeOut;
            _attempts = snapshot.Attempts;
            _isElderRegForward = snapshot.IsElderRegForward;
            _isElderByteForward = snapshot.IsElderByteForward;
            _comment = snapshot.Comment;
            _mode = snapshot.Rs485Mode;
            // The list is new, but the variable objects are the ones held by the snapshot.
            _variables = snapshot.Rs485Variables.Cast<IRs485VariableInfo>().ToList();
            // Converters are never taken from a snapshot; each device starts with an empty list.
            _parameterValueConverters = new List<ParameterValueBaseConverter>();

            // An empty parent id leaves _parentModelInfo null, so GetSlotNumber throws until a
            // parent is set.
            if (!Equals(Guid.Empty, snapshot.ParentModel))
            {
                _parentModelInfo = new NotResolvedInterfaceRs485();
                // The field is looked up by its name string. Renaming _parentModelInfo makes
                // GetField return null, and the event then carries a default handle.
                DomainEvents.RaiseWithDeferredCreation(() => new ReferenceToInterfaceDiscoveredEvent(snapshot.ParentModel, this, typeof(BaseRs485DeviceModel).GetField("_parentModelInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.FieldHandle ?? default(RuntimeFieldHandle)));
            }
            if (!Equals(snapshot.EnablePollingVariable, Guid.Empty))
            {
                _enablePollingVariableDescriptor = new NotResolvedVariableDescriptor();
                // The reference passed along comes from CreateReferenceFromDevice and names the
                // EnablePollingVariableDescriptor property.
                DomainEvents.RaiseWithDeferredCreation(() => new ReferenceToVariableDiscoveredEvent(snapshot.EnablePollingVariable, this, typeof(BaseRs485DeviceModel).GetField("_enablePollingVariableDescriptor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.FieldHandle ?? default(RuntimeFieldHandle), CreateReferenceFromDevice(PropertyEnablePollingDescriptorName)));
            }
            if (!Equals(snapshot.StatusVariable, Guid.Empty))
            {
                _statusVariableDescriptor = new NotResolvedVariableDescriptor();
                // The status link is recreated the same way, again through
                // CreateReferenceFromDevice.
                DomainEvents.RaiseWithDeferredCreation(() => new ReferenceToVariableDiscoveredEvent(snapshot.StatusVariable, this, typeof(BaseRs485DeviceModel).GetField("_statusVariableDescriptor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.FieldHandle ?? default(RuntimeFieldHandle), CreateReferenceFromDevice(PropertyStatusDescriptorName)));
            }
        }

        /// <summary>
        /// Captures the full device state. Linked descriptors and the parent are stored only as
        /// ids, with Guid.Empty when a link is absent. The parent is cast to
        /// BaseInterfaceRs485Model to read its id. The version comes from GetSchemeVersion.
        /// </summary>
        public Rs485DeviceSnapshot CreateSnapshot()
        {
            return new Rs485DeviceSnapshot(_deviceId,
                _address,
                _mode,
                _isElderRegForward,
                _isElderByteForward,
                _variables.Cast<Rs485VariableModel>(),
                _polling,
                _timeOut,
                _attempts,
                _comment,
                _statusVariableDescriptor?.UniqueId ?? Guid.Empty,
                _enablePollingVariableDescriptor?.UniqueId ?? Guid.Empty,
                ((BaseInterfaceRs485Model?)_parentModelInfo)?.UniqueId ?? Guid.Empty,
                _isModified, _metaData.CreateSnapshot(), GetSchemeVersion());
        }

        /// <summary>
        /// Produces a snapshot for a device template. It works on a clone, so this device keeps its
        /// own links. The parent and descriptors are cleared so the snapshot records empty ids. The
        /// clone's metadata variables, modification time and image are refreshed before capture.
        /// </summary>
        internal Rs485DeviceSnapshot CreateDeviceTemplateSnapshot()
        {
            var deviceModel = (BaseRs485DeviceModel)Clone();
            deviceModel._parentModelInfo = null;
            deviceModel._enablePollingVariableDescriptor = null;
            deviceModel._statusVariableDescriptor = null;

            deviceModel.GenerateMetaDataVariables();
            deviceModel.GenerateImage();

            return deviceModel.CreateSnapshot();
        }

        /// <summary>
        /// After standard deserialization, adds a reading reference from this device to each linked
        /// descriptor that is not empty.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            if (_enablePollingVariableDescriptor is not null && !_enablePollingVariableDescriptor.IsEmpty)
            {
                _enablePollingVariableDescriptor.AddVariableReference(CreateReferenceFromDevice(PropertyEnablePollingDescriptorName));
            }

            if (_statusVariableDescriptor is not null && !_statusVariableDescriptor.IsEmpty)
            {
                _statusVariableDescriptor.AddVariableReference(CreateReferenceFromDevice(PropertyStatusDescriptorName));
            }
        }

        /// <summary>
        /// A plain flag; setting it raises no event.
        /// </summary>
        public bool IsModified
        {
            get => _isModified;
            set => _isModified = value;
        }
        /// <summary>
        /// The name lives in the metadata, not in a field of this class.
        /// </summary>
        public string Name 
        {
            get => _metaData.Name; 
            set 
            {
                _metaData.Name = value;
                _isModified = true;
            }
        }

        public uint Address 
        {
            get => _address; 
            set 
            {
                _address = value; 
                _isModified = true;
            }
        }
        public Rs485Mode Mode 
        {
            get => _mode; 
            set 
            {
                _mode = value;
                _isModified = true;
            }
        }
        public bool IsElderRegForward 
        {
            get => _isElderRegForward; 
            set 
            {
                _isElderRegForward = value; 
                _isModified = true;
            }
        }
        public bool IsElderByteForward 
        {
            get => _isElderByteForward;
            set 
            { 
                _isElderByteForward = value;
                _isModified = true;
            }
        }

        public uint Polling 
        {
            get => _polling; 
            set
            {
                _polling = value;
                _isModified = true; 
            }
        }
        public uint TimeOut 
        {
            get => _timeOut; 
            set
            {
                _timeOut = value;
                _isModified = true; 
            }
        }
        public uint Attempts 
        {
            get => _attempts; 
            set
            {
                _attempts = value; 
                _isModified = true;
            }
        }
        /// <summary>
        /// Reads and writes the metadata description. The _comment field is separate; it is only
        /// copied, snapshotted and serialized.
        /// </summary>
        public string Comment 
        {
            get => _metaData.Description; 
            set
            {
                _metaData.Description = value;
                _isModified = true; 
            }
        }

        public Guid UniqueId => _deviceId;

        /// <summary>
        /// Both linked variables must be UINT32. GetStatusRealVariable and
        /// GetEnablePollingRealVariable throw InvalidReferenceException for any other type.
        /// </summary>
        public VariableType StatusVariableType => VariableType.UINT32;

        public VariableType EnablePollingVariableType => VariableType.UINT32;

        /// <summary>
        /// Assigning the same instance does nothing. Otherwise the old descriptor first drops its
        /// external reference to this device, then the new one, if not null, gets a reference with
        /// the changing action. Assigning null clears the link.
        /// </summary>
        public IVariableDescriptor? StatusVariableDescriptor
        {
            get => _statusVariableDescriptor;
            set
            {
                if (ReferenceEquals(_statusVariableDescriptor, value)) return;

                _statusVariableDescriptor?.RemoveExternalReference(this);
                _statusVariableDescriptor = value;

                if (value is not null)
                {
                    _statusVariableDescriptor!.AddVariableReference(new VariableReferenceFromDevice(this, PropertyStatusDescriptorName, ReferenceToDocumentType.ExternalInterfaces, ReferenceAction.ChangingVariable));
                }
            }
        }

        /// <summary>
        /// Same replacement order as StatusVariableDescriptor, but the new descriptor gets a
        /// reference with the reading action.
        /// </summary>
        public IVariableDescriptor? EnablePollingVariableDescriptor
        {
            get => _enablePollingVariableDescriptor;
            set
            {
                if (ReferenceEquals(_enablePollingVariableDescriptor, value)) return;

                _enablePollingVariableDescriptor?.RemoveExternalReference(this);
                _enablePollingVariableDescriptor = value;

                if (value is not null)
                {
                    _enablePollingVariableDescriptor!.AddVariableReference(new VariableReferenceFromDevice(this, PropertyEnablePollingDescriptorName, ReferenceToDocumentType.ExternalInterfaces, ReferenceAction.ReadingVariable));
                }
            }
        }

        public IModelInfo? ParentModelInfo => _parentModelInfo;

        /// <summary>
        /// Node creation is delegated to the factory passed in at construction.
        /// </summary>
        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            return _nodeContainerFactory.CreateNodeContainer(this, host);
        }

        /// <summary>
        /// A device has no child models in the tree.
        /// </summary>
        public IList<IModelInfo> GetModelChildren()
        {
            return Array.Empty<IModelInfo>();
        }

        /// <summary>
        /// Appends without checking for duplicates, so the same variable can appear twice, then
        /// raises VariableAdded.
        /// </summary>
        public void AddVariableModel(IRs485VariableInfo variableModel)
        {
            _variables.Add(variableModel);

            VariableAdded?.Invoke(this, new ActionEventArgs<IRs485VariableInfo>(variableModel));
        }

        /// <summary>
        /// The result of Remove is not checked, so VariableRemoved is raised even when the variable
        /// was not in the list. For a duplicate, only the first occurrence is removed.
        /// </summary>
        public void RemoveVariableModel(IRs485VariableInfo variableModel)
        {
            _variables.Remove(variableModel);

            VariableRemoved?.Invoke(this, new ActionEventArgs<IRs485VariableInfo>(variableModel));
        }

        /// <summary>
        /// Creates a variable bound to this device with a null name but does not add it;
        /// AddVariableModel must be called to include it.
        /// </summary>
        public IRs485VariableInfo CreateVariableModel(VariableType variableType)
        {
            return new Rs485VariableModel(variableType, this)  { Name = null, };
        }

        /// <summary>
        /// Returns the internal list itself rather than a copy, so the result reflects later
        /// additions and removals.
        /// </summary>
        public IEnumerable<IRs485VariableInfo> GetDeviceVariables()
        {
            return _variables;
        }

        /// <summary>
        /// Uses the nearest IRs485InterfaceInfo up the parent chain. If none is found, for example
        /// when _parentModelInfo is null, it throws InvalidOperationException with a resource
        /// message.
        /// </summary>
        public int GetSlotNumber()
        {
            return (GetParentRs485Interface() ?? throw new InvalidOperationException(Resources.String3)).SlotNumber;
        }

        /// <summary>
        /// Derived from the device id, so each device id gives its own group name.
        /// </summary>
        public string GetGroupName()
        {
            return _deviceId.ToString();
        }

        /// <summary>
        /// Sets the device id and the metadata id together so they stay equal.
        /// </summary>
        protected void UpdateUniqueId(Guid id)
        {
            _deviceId = id;
            _metaData.UniqueId = id;
        }

        /// <summary>
        /// Walks up ParentModelInfo and returns the first BaseInterfaceRs485Model, or null when the
        /// chain ends without one.
        /// </summary>
        public IModelInfo? GetInterfaceRs485Model()
        {
            IModelInfo? parent = _parentModelInfo;
            while (parent is not null)
            {
                if (parent is BaseInterfaceRs485Model interfaceModel)
                {
                    return interfaceModel;
                }
                parent = parent.ParentModelInfo;
            }
            return null;
        }

        /// <summary>
        /// Yields the enable-polling descriptor first, then the status descriptor, skipping any
        /// that are null or empty. Yields nothing when neither is linked.
        /// </summary>
        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            if (_enablePollingVariableDescriptor is not null && !_enablePollingVariableDescriptor.IsEmpty) yield return _enablePollingVariableDescriptor;
            if (_statusVariableDescriptor is not null && !_statusVariableDescriptor.IsEmpty) yield return _statusVariableDescriptor;
        }

        /// <summary>
        /// Routes by property name to the matching setter, so the descriptors' back references are
        /// updated. Any other name throws NotSupportedException.
        /// </summary>
        public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
        {
            switch (propertyName)
            {
                case PropertyEnablePollingDescriptorName:
                    EnablePollingVariableDescriptor = variableDescriptor;
                    break;
                case PropertyStatusDescriptorName:
                    StatusVariableDescriptor = variableDescriptor;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Not serialized; every constructor creates a fresh empty list.
        /// </summary>
        internal List<ParameterValueBaseConverter> ParameterValueConverters => _parameterValueConverters;
        [NonSerialized] 
        protected List<ParameterValueBaseConverter> _parameterValueConverters;

        /// <summary>
        /// Same parent walk as GetInterfaceRs485Model, but matches the IRs485InterfaceInfo
        /// interface.
        /// </summary>
        private IRs485InterfaceInfo? GetParentRs485Interface()
        {
            var parent = _parentModelInfo;

            while (parent is not null)
            {
                if (parent is IRs485InterfaceInfo rs485)
                {
                    return rs485;
                }
                parent = parent.ParentModelInfo;
            }

            return null;
        }

        /// <summary>
        /// Casts each variable lazily. A variable that does not implement IModbusVariableInfo
        /// throws only when the sequence is enumerated.
        /// </summary>
        public IEnumerable<IModbusVariableInfo> GetModbusVariables()
        {
            return _variables.Select(item => (IModbusVariableInfo)item);
        }

        /// <summary>
        /// Returns null when no status variable is linked. A linked variable of a type other than
        /// UINT32 throws InvalidReferenceException, built from this device's reference in the
        /// descriptor, or InvalidOperationException when that reference is missing. Otherwise the
        /// real variable is resolved by descriptor id through builderFacade.
        /// </summary>
        public IRealVariable? GetStatusRealVariable(ISeries200BuilderFacade builderFacade)
        {
            if (_statusVariableDescriptor is null || _statusVariableDescriptor.IsEmpty)
            {
                return null;
            }

            if (_statusVariableDescriptor.TypeVariable != StatusVariableType)
            {
                throw new InvalidReferenceException(_statusVariableDescriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException(), _statusVariableDescriptor);
            }

            return builderFacade.GetVariable(_statusVariableDescriptor.UniqueId);
        }

        /// <summary>
        /// Same checks and resolution as GetStatusRealVariable, applied to the enable-polling link.
        /// </summary>
        public IRealVariable? GetEnablePollingRealVariable(ISeries200BuilderFacade builderFacade)
        {
            if (_enablePollingVariableDescriptor is null || _enablePollingVariableDescriptor.IsEmpty)
            {
                return null;
            }

            if (_enablePollingVariableDescriptor.TypeVariable != EnablePollingVariableType)
            {
                throw new InvalidReferenceException(_enablePollingVariableDescriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException(), _enablePollingVariableDescriptor);
            }

            return builderFacade.GetVariable(_enablePollingVariableDescriptor.UniqueId);
        }

        /// <summary>
        /// Restores the state written by GetObjectData. Data without a _metaData entry falls back
        /// to metadata built from the _name and _comment entries.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected BaseRs485DeviceModel(SerializationInfo info, StreamingContext sc)
        {
            // GetSerializationInfoValue returns null for a missing or mismatched entry, and that
            // null triggers the fallback metadata.
            _metaData = GetSerializationInfoValue<DeviceMetaData>(info, nameof(_metaData))
                        ?? new DeviceMetaData()
                        {
                            Name = GetSerializationInfoValue<string>(info, "_name"),
                            Description = GetSerializationInfoValue<string>(info, "_comment"),
                        };

            // The id is applied through UpdateUniqueId so the metadata id matches even when the
            // fallback metadata was created.
            UpdateUniqueId((Guid)info.GetValue(nameof(_deviceId), typeof(Guid))!);
            _parameterValueConverters = new List<ParameterValueBaseConverter>();
            _address = info.GetUInt32(nameof(_address));
            _mode = (Rs485Mode)info.GetValue(nameof(_mode), typeof(Rs485Mode))!;
            _isElderRegForward = info.GetBoolean(nameof(_isElderRegForward));
            _isElderByteForward = info.GetBoolean(nameof(_isElderByteForward));
            // The remaining entries are read without fallback, so a missing key throws
            // SerializationException.
            _variables = (List<IRs485VariableInfo>)info.GetValue(nameof(_variables), typeof(List<IRs485VariableInfo>))!;
            _polling = info.GetUInt32(nameof(_polling));
            _timeOut = info.GetUInt32(nameof(_timeOut));
            _attempts = info.GetUInt32(nameof(_attempts));
            _statusVariableDescriptor = (IVariableDescriptor?)info.GetValue(nameof(_statusVariableDescriptor), typeof(IVariableDescriptor));
            _enablePollingVariableDescriptor = (IVariableDescriptor?)info.GetValue(nameof(_enablePollingVariableDescriptor), typeof(IVariableDescriptor));
            _parentModelInfo = (IModelInfo?)info.GetValue(nameof(_parentModelInfo), typeof(IModelInfo));
            _nodeContainerFactory = (INodeContainerFactory)info.GetValue(nameof(_nodeContainerFactory), typeof(INodeContainerFactory))!;
            // The saved _isModified value is ignored; a restored device starts unmodified.
            _isModified = false;
        }

        /// <summary>
        /// Returns default instead of throwing when the entry is missing (SerializationException)
        /// or cannot be converted (InvalidCastException).
        /// </summary>
        private static T? GetSerializationInfoValue<T>(SerializationInfo info, string name)
        {
            try
            {
                return (T?)info.GetValue(name, typeof(T));
            }
            catch (SerializationException)
            {
                return default;
            }
            catch (InvalidCastException)
            {
                return default;
            }
        }

        /// <summary>
        /// Writes every field except the events and converters, keyed by field name. The
        /// deserializing constructor reads the same keys, so the two must change together.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(_metaData), _metaData);

            info.AddValue(nameof(_deviceId), _deviceId);
            info.AddValue(nameof(_address), _address);
            info.AddValue(nameof(_mode), _mode);
            info.AddValue(nameof(_isElderRegForward), _isElderRegForward);
            info.AddValue(nameof(_isElderByteForward), _isElderByteForward);
            info.AddValue(nameof(_variables), _variables);
            info.AddValue(nameof(_polling), _polling);
            info.AddValue(nameof(_timeOut), _timeOut);
            info.AddValue(nameof(_attempts), _attempts);
            info.AddValue(nameof(_comment), _comment);
            info.AddValue(nameof(_statusVariableDescriptor), _statusVariableDescriptor);
            info.AddValue(nameof(_enablePollingVariableDescriptor), _enablePollingVariableDescriptor);
            info.AddValue(nameof(_parentModelInfo), _parentModelInfo);
            info.AddValue(nameof(_nodeContainerFactory), _nodeContainerFactory);
            info.AddValue(nameof(_isModified), _isModified);
        }

        /// <summary>
        /// Each subclass builds its parameter list through the given factory.
        /// </summary>
        public abstract IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);

        /// <summary>
        /// Replaces the metadata variable list with one entry per current device variable, then
        /// stamps the local time.
        /// </summary>
        private void GenerateMetaDataVariables()
        {
            MetaData.Variables.Clear();
            MetaData.Variables.AddRange(GetDeviceVariables().Select(dv => new DeviceMetaDataVariable(dv.Name, dv.Type, dv.Register, dv.Comment)));
            MetaData.ModificationDateTime = DateTime.Now;
        }

        /// <summary>
        /// Resets the metadata image to the default device image.
        /// </summary>
        private void GenerateImage()
        {
            MetaData.ChangeImage(Resources.netDevice64);
        }

        /// <summary>
        /// Clones by round-tripping through a snapshot. Version 1 builds OldRs485DeviceModel and
        /// version 2 builds Rs485DeviceModel, and the clone keeps the same id. The clone then takes
        /// this device's actual parent and descriptor objects. These are assigned to the fields
        /// directly, bypassing the setters, so no new references are added to the descriptors.
        /// </summary>
        public object Clone()
        {
            var snapshot = CreateSnapshot();
            BaseRs485DeviceModel clone;
            switch (snapshot.Version)
            {
                case 1:
                    clone = new OldRs485DeviceModel(snapshot, _nodeContainerFactory);
                    break;
                case 2:
                    clone = new Rs485DeviceModel(snapshot, _nodeContainerFactory);
                    break;
                default:
                    throw new NotSupportedException();
            }
            clone._parentModelInfo = _parentModelInfo;
            clone._enablePollingVariableDescriptor = _enablePollingVariableDescriptor;
            clone._statusVariableDescriptor = _statusVariableDescriptor;
            return clone;
        }
        
        /// <summary>
        /// Every reference made here uses the reading action.
        /// </summary>
        private VariableReferenceFromDevice CreateReferenceFromDevice(string propertyName)
        {
            return new VariableReferenceFromDevice(this, propertyName, ReferenceToDocumentType.ExternalInterfaces, ReferenceAction.ReadingVariable);
        }

        /// <summary>
        /// Maps the concrete type to the version number that Clone switches on.
        /// </summary>
        private int GetSchemeVersion()
        {
            return this switch
            {
                Rs485DeviceModel => 2,
                OldRs485DeviceModel => 1,
                _ => throw new NotSupportedException()
            };
        }
    }

    /// <summary>
    /// Metadata describing a device template: the name, the description, the image and a flat list
    /// of its variables. It is saved with its device.
    /// </summary>
    [Serializable]
    public class DeviceMetaData : ComponentMetaDataBase
    {
        /// <summary>
        /// Flat copy of the device variables, refilled by GenerateMetaDataVariables when a template
        /// snapshot is made.
        /// </summary>
        private readonly List<DeviceMetaDataVariable> _variables;

        public override ComponentTypesEnum Type => ComponentTypesEnum.Rs485Device;

        public List<DeviceMetaDataVariable> Variables => _variables;

        /// <summary>
        /// Starts with no name, description or variables, and with the default device image.
        /// </summary>
        public DeviceMetaData() : base(null, null, default, default)
        {
            _variables = new List<DeviceMetaDataVariable>();
            Image = Resources.netDevice64;
        }

        /// <summary>
        /// Copies the snapshot's variable array into a new list. A snapshot without an image gets
        /// the default one.
        /// </summary>
        public DeviceMetaData(DeviceMetaDataSnapshot snapshot) : base(snapshot.ComponentMetaData)
        {
            _variables = snapshot.Variables.ToList();
            
            if (Image is null)
            {
                Image = Resources.netDevice64;
            }
        }

        /// <summary>
        /// The snapshot constructor copies each variable, so later edits to this list do not change
        /// the snapshot.
        /// </summary>
        public DeviceMetaDataSnapshot CreateSnapshot()
        {
            return new DeviceMetaDataSnapshot(CreateMetaDataSnapshot(), _variables);
        }

        /// <summary>
        /// Builds a view docked to the top and fills it from this metadata.
        /// </summary>
        public override Control CreateMetaDataView()
        {
            var view = new Rs485SlaveDeviceMetaDataView()
            {
                Dock = DockStyle.Top
            };

            view.DisplayMetaData(this);

            return view;
        }
    }

    /// <summary>
    /// Holds a metadata capture in which every variable is copied into a new object when the
    /// snapshot is made.
    /// </summary>
    public sealed class DeviceMetaDataSnapshot
    {
        public ComponentMetaDataSnapshot ComponentMetaData { get; }

        public DeviceMetaDataVariable[] Variables { get; }

        public DeviceMetaDataSnapshot(ComponentMetaDataSnapshot componentMetaData, IEnumerable<DeviceMetaDataVariable> variables)
        {
            ComponentMetaData = componentMetaData;
            Variables = variables.Select(item => new DeviceMetaDataVariable(item.VariableName, item.VariableDataType, item.VariableRegister, item.Comment)).ToArray();
        }
    }
    /// <summary>
    /// One row of a template's variable list: name, data type, register and comment.
    /// </summary>
    [Serializable]
    public class DeviceMetaDataVariable
    {
        private string _variableName;
        private VariableType _variableDataType;
        private uint _variableRegister;
        private string? _comment;

        public string VariableName
        {
            get => _variableName;
            set => _variableName = value;
        }

        /// <summary>
        /// The converter applies wherever TypeDescriptor reads this property, such as property
        /// grids.
        /// </summary>
        [TypeConverter(typeof(EnumTypeConverter))]
        public VariableType VariableDataType
        {
            get => _variableDataType;
            set => _variableDataType = value;
        }

        public uint VariableRegister
        {
            get => _variableRegister;
            set => _variableRegister = value;
        }

        public string Comment
        {
            get => _comment;
            set => _comment = value;
        }

        public DeviceMetaDataVariable(string name, VariableType type, uint register, string comment)
        {
            VariableName = name;
            VariableDataType = type;
            VariableRegister = register;
            Comment = comment;
        }

        /// <summary>
        /// Empty row: empty name and comment, Unknown type and register 0.
        /// </summary>
        public DeviceMetaDataVariable()
        {
            VariableName = string.Empty;
            VariableDataType = VariableType.Unknown;
            VariableRegister = 0;
            Comment = string.Empty;
        }
    }
}
