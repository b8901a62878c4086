/*
 * Holds the serial line settings of one RS-485 interface slot (mode, protocol, speed, stop bits,
 * parity, data bits, timeout) as an abstract base that concrete interface models extend. An
 * instance is built fresh for a slot, seeding its line settings from a default model obtained
 * through DefaultInterfaceModelProxy, or restored from a snapshot; binary deserialization rebuilds
 * the state that is not serialized. Every setter raises the modified flag, and a change of Mode
 * first passes through the cancellable ModeChanging event and then raises ModeChanged. Subclasses
 * supply copying, device-model creation and the model-tree members, while GetRegisterRange picks
 * the Modbus register window for a device.
 */
using ElreVio.InterfaceRs485.Helper;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.ModbusDefinitions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace ElreVio.InterfaceRs485.Models
{
    [Serializable]
    public abstract class BaseInterfaceRs485Model
        : IModelInfo, IRs485InterfaceInfo
    {
        #region Constants

        protected const string PropertySpeedName = nameof(Speed);

        protected const string PropertyStopBitsName = nameof(StopBitsCount);

        internal const string PropertyModeName = nameof(Mode);

        protected const string PropertyParityName = nameof(Parity);

        protected const string PropertyDataBitsName = nameof(DataBits);

        protected const string PropertyTimeOutName = nameof(TimeOut);

        protected const string PropertyProtocolName = nameof(Protocol);

        #endregion

        #region Declarations

        /// <summary>
        /// Stored as uint but exposed as int; the value is zero-based, since ToString shows it plus
        /// one.
        /// </summary>
        protected uint _slotNumber;
        protected Rs485Mode _mode;
        protected Rs485Protocol _protocol;
        /// <summary>
        /// These initial values stay in effect when no default model is found; the snapshot
        /// constructor overwrites them all.
        /// </summary>
        protected Rs485Speed _speed = Rs485Speed.Sp115200;
        protected Rs485StopBitsCount _stopBitsCount;
        protected Rs485Parity _parity;
        protected Rs485DataBits _dataBits = Rs485DataBits.Bits_8;
        protected uint _timeout = 10;
        protected bool _isModified;

        /// <summary>
        /// Field initializers do not run during binary deserialization, so this list is created
        /// again in both constructors and in OnDeserialized.
        /// </summary>
        [NonSerialized]
        protected List<ParameterValueBaseConverter> _parameterValueConverters;

        #endregion

        #region Properties

        /// <summary>
        /// The backing field is skipped by binary serialization, so a deserialized instance reaches
        /// OnDeserialized with an empty Guid and gets a new one there.
        /// </summary>
        [field: NonSerialized]
        public Guid UniqueId { get; private set; }

        public int SlotNumber
        {
            get => (int)_slotNumber;
            set
            {
                // There is no range check, and the flag is set even when the value is unchanged.
                _slotNumber = (uint)value;
                _isModified = true;
            }
        }

        public Rs485Mode Mode
        {
            get => _mode;
            set
            {
                // Assigning the current mode does nothing: no events fire and the modified flag is
                // left alone.
                if (_mode != value)
                {
                    // The delegate is read once into a local, so a handler detaching between the
                    // null check and the call cannot cause a null invocation.
                    var ev = ModeChanging;
                    if (ev != null)
                    {
                        var args = new ActionEventArgs<Rs485Mode>(value);
                        ev(this, args);
                        // If any handler sets Canceled, the mode and the modified flag stay as
                        // they were and ModeChanged is not raised.
                        if (args.Canceled)
                            return;
                    }

                    _mode = value;
                    _isModified = true;

                    var ev1 = ModeChanged;
                    // Subscribers receive null instead of event arguments.
                    if (ev1 != null)
                        ev1(this, null);
                }
            }
        }

        public Rs485Protocol Protocol
        {
            get => _protocol;
            set
            {
                _protocol = value;
                _isModified = true;
            }
        }

        public Rs485Speed Speed
        {
            get => _speed;
            set
            {
                _speed = value;
                _isModified = true;
            }
        }

        public Rs485StopBitsCount StopBitsCount
        {
            get => _stopBitsCount;
            set
            {
                _stopBitsCount = value;
                _isModified = true;
            }
        }

        public Rs485Parity Parity
        {
            get => _parity;
            set
            {
                _parity = value;
                _isModified = true;
            }
        }

        public Rs485DataBits DataBits
        {
            get => _dataBits;
            set
            {
                _dataBits = value;
                _isModified = true;
            }
        }

        public uint TimeOut
        {
            get => _timeout;
            set
            {
                _timeout = value;
                _isModified = true;
            }
        }

        public bool IsModified
        {
            get => _isModified;
            // No member of this class clears the flag; writing false here is the only way to reset
            // it.
            set => _isModified = value;
        }

        internal List<ParameterValueBaseConverter> ParameterValueConverters => _parameterValueConverters;

        #endregion

        #region Construction

        protected BaseInterfaceRs485Model(int slotNumber, IModuleInterfaceHost host)
        {
            // A fresh identity is assigned even when the settings are copied from the default
            // model.
            UniqueId = Guid.NewGuid();
            _slotNumber = (uint)slotNumber;
            _parameterValueConverters = new List<ParameterValueBaseConverter>();

            // CopyFrom does not take the mode or the slot number, so a new instance keeps the
            // default mode and its own slot.
            var model = DefaultInterfaceModelProxy.GetDefaultModel(host);
            if (model != null)
                CopyFrom(model);
        }

        protected BaseInterfaceRs485Model(Rs485InterfaceSnapshot snapshot)
        {
            // Unlike the other constructor, this one keeps the saved identity and modified flag.
            UniqueId = snapshot.UniqueId;
            _slotNumber = snapshot.SlotNumber;
            _mode = snapshot.Rs485Mode;
            _protocol = snapshot.Protocol;
            _speed = snapshot.Speed;
            _stopBitsCount = snapshot.StopBitCount;
            _parity = snapshot.Parity;
            _dataBits = snapshot.DataBits;
            _timeout = snapshot.Timeout;
            _isModified = snapshot.IsModified;
            _parameterValueConverters = new List<ParameterValueBaseConverter>();
        }

        #endregion

        [OnDeserialized]
        [Obsolete]
        private void OnDeserialized(StreamingContext context)
        {
            _parameterValueConverters = new List<ParameterValueBaseConverter>();

            if (UniqueId == default(Guid))
                UniqueId = Guid.NewGuid();
        }

        /// <summary>
        /// Copies only the line settings; the slot, mode, identity and modified flag stay untouched
        /// before the subclass copies its own data.
        /// </summary>
        private void CopyFrom(BaseInterfaceRs485Model other)
        {
            _protocol = other._protocol;
            _speed = other._speed;
            _stopBitsCount = other._stopBitsCount;
            _parity = other._parity;
            _dataBits = other._dataBits;
            _timeout = other._timeout;

            ConcreteCopyFrom(other);
        }

        protected abstract void ConcreteCopyFrom(BaseInterfaceRs485Model other);

        public abstract string Comment { get; set; }

        public abstract string Description { get; }

        public abstract IModelInfo ParentModelInfo { get; }

        #region IModelInfo

        public abstract INodeContainer CreateNodeContainer(IModuleHost host);

        public abstract IList<IModelInfo> GetModelChildren();

        public abstract IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);

        #endregion

        [field: NonSerialized]
        public event EventHandler<ActionEventArgs<Rs485Mode>> ModeChanging;

        [field: NonSerialized]
        public event EventHandler ModeChanged;

        internal abstract BaseRs485DeviceModel CreateDeviceModel(string deviceName,
            INodeContainerFactory deviceNodeContainerFactory);

        internal abstract BaseRs485DeviceModel CreateDeviceModel(BaseRs485DeviceModel template,
            INodeContainerFactory deviceNodeContainerFactory);

        /// <summary>
        /// Outside master mode the result is start 0 with count 65535. In master mode, a Remote
        /// storage whose first Modbus value has address "512" and count 64 gives start 512 and
        /// count 64; with no Remote storage the full range is kept.
        /// </summary>
        internal void GetRegisterRange(DeviceDescription deviceDescription,
            out int startRegister, out int registerCount)
        {
            startRegister = 0;
            registerCount = ushort.MaxValue;

            if (_mode == Rs485Mode.Rs485MasterMode) //обработка случая для мастер-модуля
            {
                var storageDescription = deviceDescription.Architecture.StorageDescriptions.Find(item => item.StorageType == StorageType.Remote);
                if (storageDescription != null)
                {
                    // Only the first Modbus value is read; an empty list or a non-numeric address
                    // string makes this call throw.
                    startRegister = int.Parse(storageDescription.modbusValues[0].AddressRegister);
                    registerCount = storageDescription.modbusValues[0].Count;
                }
            }
        }

        /// <summary>
        /// Always an empty sequence.
        /// </summary>
        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            yield break;
        }

        #region Overrides

        public override string ToString()
        {
            // Slot 0 is shown as 1, appended directly to the resource text with no separator.
            var slotTitle = _slotNumber + 1;
            return $"{Properties.Resources.InterfaceName}{slotTitle}";
        }

        #endregion
    }

}
