/*
 * Holds one I/O module placed in a slot: its identity, hardware code, slot number, the Guid lists
 * of its linked input and output elements and an optional discrete status variable. State goes out
 * through CreateSnapshot and comes back in through FromSnapshot. Binary serialization is also
 * supported, with OnDeserialized filling missing values and re-registering the status variable
 * reference. Binding the status variable goes through StatusVariableDescriptor, which moves the
 * back-reference from the old variable to the new one. M6AACModuleParameters groups per-channel
 * input and output settings and records their size for the generator's architecture when it is
 * built.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.LowLevelStructures;

namespace ElreVio.DeviceModules.Models
{
    /// <summary>
    /// Представляет модель для модуля ввода/вывода.
    /// </summary>
    [Serializable]
    public sealed class DeviceModuleModel : IDeviceModuleModelInfo, IModelInfo, ICloneable, IVariableDescriptorContainer, Owen.ProgrammableRelay.Interfaces.IDeviceModuleModel
    {
        /// <summary>
        /// Происходит при изменении привязанного номера слота.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SlotNumberChanged;

        /// <summary>
        /// Получает признак, был ли изменен модуль.
        /// </summary>
        public bool IsModified
        {
            // Not serialized, so a deserialized model starts as unmodified; only the SlotNumber
            // setter sets it to true in this class.
            get { return _isModified; }
            set { _isModified = value; }
        }

        /// <summary>
        /// Получает имя аппаратного обеспечения.
        /// </summary>
        public string HardwareDev
        {
            get { return _hardwareDev; }
        }

        /// <summary>
        /// Получает или задает номер слота, к которому привязан УСО.
        /// </summary>
        public uint SlotNumber
        {
            get { return _slotNumber; }
            // IsModified turns true only when the value differs, but SlotNumberChanged is raised
            // on every assignment, even when the same value is assigned again.
            set
            {
                if (_slotNumber != value)
                {
                    _isModified = true;
                }
                _slotNumber = value;
                var eventHandler = SlotNumberChanged;
                if (eventHandler != null)
                {
                    eventHandler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Получает или задает входные идентификаторы, которые описывают связанные входные сигналы модуля ввода/вывода.
        /// </summary>
        public List<Guid> InputIdentificators { get { return _inputIdentificators; } }

        /// <summary>
        /// Получает или задает выходные идентификаторы, которые описывают соответствующие выходные сигналы модуля ввода/вывода.
        /// </summary>
        public List<Guid> OutputIdentificators { get { return _outputIdentificators; } }

        /// <summary>
        /// Fixed at Discrete; GetStatusRealVariable compares the bound variable's type against this
        /// and rejects any other type.
        /// </summary>
        public VariableType StatusVariableType
        {
            get { return VariableType.Discrete; }
        }

        public IVariableDescriptor StatusVariableDescriptor
        {
            get { return _statusVariable; }
            // Assigning the same instance again returns early, so no duplicate reference is added.
            // Otherwise the old variable drops this model as an external reference before the new
            // one receives a fresh reference built by CreateStatusVariableReference. Assigning
            // null only unbinds.
            set
            {
                if (ReferenceEquals(_statusVariable, value))
                {
                    return;
                }

                if (_statusVariable != null)
                {
                    _statusVariable.RemoveExternalReference(this);
                }

                _statusVariable = value;

                if (value != null)
                {
                   _statusVariable.AddVariableReference(CreateStatusVariableReference());
                }
            }
        }

        public Guid UniqueId { get { return _uniqueId; } }

        public string Name { get { return _name; } }

        public IModelInfo ParentModelInfo
        {
            // Always null: the module is a top-level model with no parent.
            get { return null; }
        }

        public INodeContainerFactory NodeContainerFactory
        {
            get { return _nodeContainerFactory; }
        }

        /// <summary>
        /// Each new module gets a fresh Guid and empty input and output lists; slot number starts
        /// at 0 and no status variable is bound. A null factory throws here.
        /// </summary>
        internal DeviceModuleModel(string name, string hardwareDev, INodeContainerFactory nodeContainerFactory)
        {
            _uniqueId = Guid.NewGuid();
            _name = name;
            _hardwareDev = hardwareDev;
            _nodeContainerFactory = nodeContainerFactory ?? throw new ArgumentNullException("nodeContainerFactory");
            _inputIdentificators = new List<Guid>();
            _outputIdentificators = new List<Guid>();
        }

        /// <summary>
        /// Restores identity and slot from the snapshot and copies its arrays into new lists, so
        /// later edits to the model do not touch the snapshot. The factory is not null-checked on
        /// this path.
        /// </summary>
        private DeviceModuleModel(DeviceModuleModelSnapshot snapshot, INodeContainerFactory nodeContainerFactory)
        {
            _uniqueId = snapshot.UniqueId;
            _name = snapshot.Name;
            _hardwareDev = snapshot.HardwareDev;
            _slotNumber = snapshot.SlotNumber;
            _nodeContainerFactory = nodeContainerFactory;
            _inputIdentificators = snapshot.InputIdentificators.ToList();
            _outputIdentificators = snapshot.OutputIdentificators.ToList();

            // The status variable is not looked up here and _statusVariable stays null in this
            // constructor. Instead a ReferenceToVariableDiscoveredEvent is raised carrying the
            // variable Guid, this model, the handle of the _statusVariable field and a new
            // reference. If the field cannot be found, the default handle makes the event's
            // constructor throw ArgumentNullException.
            if (snapshot.StatusVariableUId != default(Guid))
            {
                Owen.General.DomainEvents.Raise(
                new ReferenceToVariableDiscoveredEvent(
                    snapshot.StatusVariableUId,
                            this,
                            typeof(DeviceModuleModel)
                            .GetField("_statusVariable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            ?.FieldHandle ?? default(RuntimeFieldHandle), CreateStatusVariableReference()));
            }
        }

        public static DeviceModuleModel FromSnapshot(DeviceModuleModelSnapshot snapshot)
        {
            // Every module rebuilt from a snapshot uses MxD16NodeContainerFactory, whatever its
            // HardwareDev is.
            return new DeviceModuleModel(snapshot, new Factories.MxD16NodeContainerFactory());
        }

        public DeviceModuleModelSnapshot CreateSnapshot()
        {
            // An unbound status variable is stored as an empty Guid, which the snapshot
            // constructor treats as "no variable" when the model is rebuilt.
            return new DeviceModuleModelSnapshot(_uniqueId, _hardwareDev, _slotNumber, _inputIdentificators, _outputIdentificators, _name, _statusVariable == null ? default(Guid) : _statusVariable.UniqueId);
        }

        [OnDeserialized()]
        private void OnDeserialized(StreamingContext sc)
        {
            // Serialized data without an identifier or hardware code gets a new Guid, and its
            // hardware code is derived from the device name.
            if (_uniqueId == default(Guid))
            {
                _uniqueId = Guid.NewGuid();
            }
            if (string.IsNullOrEmpty(_hardwareDev))
            {
                _hardwareDev = GetHardwareDevFromDeviceName(_name);
            }
            // Runs after the status variable field is restored, so the variable gets a reference
            // back to this model again.
            RestoreVariableReference();
        }

        private void RestoreVariableReference()
        {
            if (_statusVariable != null)
            {
                _statusVariable.AddVariableReference(CreateStatusVariableReference());
            }
        }

        public Owen.General.Interfaces.IRealVariable GetStatusRealVariable(Owen.ProgrammableRelay.Interfaces.ISeries200BuilderFacade builderFacade)
        {
            // A missing or empty status variable is not an error: the caller receives null.
            if (_statusVariable == null || _statusVariable.IsEmpty)
            {
                return null;
            }
            // If the bound variable is not discrete, the error carries this model's reference from
            // the variable; if the variable holds no reference to this model, a plain
            // InvalidOperationException is thrown instead.
            if (_statusVariable.TypeVariable != StatusVariableType)
            {
                var reference = _statusVariable.FindReferenceByTarget(this);
                if (reference == null)
                {
                    throw new InvalidOperationException();
                }
                throw new Owen.ProgrammableRelay.Exceptions.InvalidReferenceException(reference, _statusVariable);
            }
            return builderFacade.GetVariable(_statusVariable.UniqueId);
        }
        private BaseReferenceToVariableDescriptor CreateStatusVariableReference()
        {
            // The property name is read through reflection, so renaming StatusVariableDescriptor
            // makes GetProperty return null and this call throw. ReferenceAction.Change is passed
            // with it.
            return new VariableReferenceFromDeviceModule(this,
                                                                                            GetType().GetProperty("StatusVariableDescriptor").Name,
                                                                                             ReferenceAction.Change);
        }

        [Obsolete("Не использовать в своих целях. Этот метод создан для совместимости с OL v1.8")]
        private static string GetHardwareDevFromDeviceName(string name)
        {
            switch (name)
            {   
                case "ПР-М.220.Д16":
                    return "M16DAC";
                case "ПР-М.24.Д16":
                    return "M16DDC";
                default:
                    throw new NotSupportedException();
            }
        }

        #region Class implementation

        [NonSerialized]
        private bool _isModified;
        private string _hardwareDev;
        private uint _slotNumber;
        private readonly List<Guid> _inputIdentificators;
        private readonly List<Guid> _outputIdentificators;
        private readonly INodeContainerFactory _nodeContainerFactory;
        private readonly string _name;
        private IVariableDescriptor _statusVariable;
        private Guid _uniqueId;

        #endregion

        #region Miscellaneous members

        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            return _nodeContainerFactory.CreateNodeContainer(this, host);
        }

        public IList<IModelInfo> GetModelChildren()
        {
            return new IModelInfo[0];
        }

        /// <summary>
        /// Always yields exactly one item, which is null when no status variable is bound.
        /// </summary>
        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            yield return _statusVariable;
        }

        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // The module exposes no device parameters, so the sequence is always empty.
            yield break;
        }

        
        /// <summary>
        /// Sets the new status variable descriptor.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="variableDescriptor">New variable descriptor.</param>
        public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
        {
            // propertyName is ignored: every call rebinds the status variable through the property
            // setter, with its reference bookkeeping.
            StatusVariableDescriptor = variableDescriptor;
           
        }

        #endregion

        #region IModelInfo

        /// <summary>
        /// Returns this object.
        /// </summary>
        /// <returns>This object.</returns>
        public object Clone()
        {
            return this;
        }

        #endregion
    }

    /// <summary>
    /// Агрегирует информацию для построения модели М6АСС.
    /// </summary>
    public sealed class M6AACModuleParameters : BaseModuleParameters
    {
        /// <summary>
        /// Предоставляет сведения для построения входа (канала) модулия М6АСС.
        /// </summary>
        public sealed class InputParameters
        {
            #region Fields

            /// <summary>
            /// Per-channel input settings; like the output settings below, they are plain get/set
            /// values with no range checks.
            /// </summary>
            private byte _typeSensor;
            private float _timeFilter;
            private float _ares;
            private float _ainL;
            private float _ainH;

            #endregion

            #region Properties
            /// <summary>
            /// Тип датчика.
            /// </summary>
            internal byte TypeSensor
            {
                get { return _typeSensor; }
                set { _typeSensor = value; }
            }

            /// <summary>
            /// Постоянная времени в секунках фильтра двойного подавления компонент с частотой 50 и 60 Гц.
            /// </summary>
            internal float TimeFilter
            {
                get { return _timeFilter; }
                set { _timeFilter = value; }
            }

            /// <summary>
            /// Разрешающая способность, мА
            /// </summary>
            internal float Ares
            {
                get { return _ares; }
                set { _ares = value; }
            }

            /// <summary>
            /// Начало диапазона шкалирования, Ед. 
            /// </summary>
            internal float AinL
            {
                get { return _ainL; }
                set { _ainL = value; }
            }

            /// <summary>
            /// Конец диапазона шкалирования, Ед. 
            /// </summary>
            internal float AinH
            {
                get { return _ainH; }
                set { _ainH = value; }
            }

            #endregion
        }

        /// <summary>
        /// Предоставляет сведения об параметрах выхода модулия М6АСС.
        /// </summary>
        public sealed class OutputParameters
        {
            #region Fields

            private float _aini;
            private byte _pou;

            #endregion

            #region Properties

            /// <summary>
            /// Конечное значение при возникновении системной ошибки или при перезагрузке РПИ. 
            /// </summary>
            internal float Aini
            {
                get { return _aini; }
                set { _aini = value; }
            }

            /// <summary>
            /// Управление поведением DO при системной ошибке КС, мВ 
            /// </summary>
            internal byte Pou
            {
                get { return _pou; }
                set { _pou = value; }
            }

            #endregion
        }

        /// <summary>
        /// Предоставляет параметры настройки входно-выходного устройства M6AAC.
        /// </summary>
        public sealed class Parameters
        {
            #region Fields

            private readonly InputParameters[] _inputParameters;
            private readonly OutputParameters[] _outputParameters;

            #endregion


            /// <summary>
            /// Инициализирует экземпляр <see cref="Parameters"/>.
            /// </summary>
            public Parameters(InputParameters[] inputParameters, OutputParameters[] outputParameters)
            {
                // The arrays are kept as passed, not copied, so later changes to them by the
                // caller show through here.
                _inputParameters = inputParameters;
                _outputParameters = outputParameters;
            }

        }

        #region Fields

        private uint _size;
        private readonly Parameters _parameters;

        #endregion

        #region Constructors
        /// <summary>
        /// Инициализирует экземпляр <see cref="M6AACModuleParameters"/>.
        /// </summary>
        public M6AACModuleParameters(InputParameters[] inputParameters, OutputParameters[] outputParameters, Owen.ProgrammableRelay.Helper.IGeneratorFacade generatorFacade) : base(generatorFacade)
        {
            _parameters = new Parameters(inputParameters, outputParameters);
            // The size is computed once, for the architecture reported by the generator facade at
            // construction time.
            _size = (uint)_parameters.SizeOf(generatorFacade.Architecture);
        }

        #endregion
    }
}
