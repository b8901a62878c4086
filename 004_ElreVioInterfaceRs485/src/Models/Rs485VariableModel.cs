/*
 * Holds one variable that a device polls over RS-485 Modbus: its name, type, register, bit, read
 * and write function codes, and up to three links to other project variables. Most setters raise
 * ProjectModifiedEvent through DomainEvents. Name and Type also raise a rename or retype event, in
 * a master or a remote form chosen by the parent device's mode. Replacing a linked descriptor
 * removes this object's reference from the old one and registers a new reference with the new one.
 * CreateSnapshot stores the links as Guids, and FromSnapshot rebuilds the model and raises
 * discovery events so that handlers can later fill in the parent and descriptor fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Properties;
using Owen.General;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Events;

namespace ElreVio.InterfaceRs485.Models
{
    [Serializable]
    public sealed class Rs485VariableModel : IRs485VariableInfo, IVariableDescriptorContainer, IModbusVariableInfo
    {
        /// <summary>
        /// These names are the keys used in reference objects and in SetVariableDescriptor's
        /// switch, and nameof keeps them in step with the property names.
        /// </summary>
        private const string PropertyStartReadingVariableName = nameof(StartReadingVariableDescriptor);
        private const string PropertyStartWritingVariableName = nameof(StartWritingVariableDescriptor);
        private const string PropertyRwStatusVariableName = nameof(RwStatusVariableDescriptor);

        private Guid _guid;
        private string _name = Resources.VariableDefaultName;
        private VariableType _type;
        private uint _register = 1;
        /// <summary>
        /// GetRegisterCount uses this value only for strings, but it is always stored in snapshots
        /// and copied by the template constructor.
        /// </summary>
        private int _registerCount;
        private uint _bit;
        private Rs485ReadFunction _readFunction = Rs485ReadFunction.ReadCoilStatus;
        private Rs485WriteFunction _writeFunction = Rs485WriteFunction.WriteSingleCoil;
        private IVariableDescriptor _startReadingVariableDescriptor;
        private IVariableDescriptor _startWritingVariableDescriptor;
        private IVariableDescriptor _rwStatusVariableDescriptor;
        private string _comment;
        /// <summary>
        /// Name and Type check this for null before raising events, but DeviceUniqueId, and so
        /// CreateSnapshot, read it directly and need it set.
        /// </summary>
        private BaseRs485DeviceModel _parentModelInfo;
        /// <summary>
        /// Nullable so that a snapshot can carry "not recorded". New variables start as true, and
        /// the getter reads null as false.
        /// </summary>
        private bool? _writedVariableToChanged = true;

        public Guid DeviceUniqueId => _parentModelInfo.UniqueId;

        public bool WritedVariableToChanged
        {
            get { return _writedVariableToChanged.GetValueOrDefault(); }
            set { _writedVariableToChanged = value; }
        }

        #region IRs485VariableInfo

        public Guid VariableId
        {
            get => _guid;
            set => _guid = value;
        }

        public string Name
        {
            get => _name;
            set
            {
                // An equal name, compared by current culture, returns early and raises no events.
                if (string.Equals(_name, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                _name = value;
                FireModified();
                if (_parentModelInfo != null)
                {
                    if (_parentModelInfo.Mode == Rs485Mode.Master)
                    {
                        DomainEvents.Raise(new VariableNameChangedEvent(VariableId));
                    }
                    else
                    {
                        // The remote event takes the variable's Guid for both of its identifier
                        // arguments.
                        DomainEvents.Raise(new RemoteVariableNameChangedEvent(VariableId, VariableId));
                    }
                }
            }
        }

        public VariableType Type
        {
            get => _type;
            set
            {
                if (_type == value)
                {
                    return;
                }
                var oldType = _type;
                _type = value;
                // The bit is cleared on every type change. For example, a discrete variable on bit
                // 5 that becomes AnalogFloat keeps register but has bit 0, and the reset happens
                // before the modified event is raised.
                _bit = 0;
                FireModified();
                if (_parentModelInfo != null)
                {
                    if (_parentModelInfo.Mode == Rs485Mode.Master)
                    {
                        DomainEvents.Raise(new VariableTypeChangedEvent(oldType, value, VariableId));
                    }
                    else
                    {
                        DomainEvents.Raise(new RemoteVariableTypeChangedEvent(VariableId, VariableId, oldType, value));
                    }
                }
            }
        }

        public uint Register
        {
            get => _register;
            set
            {
                // No equality check here, so assigning the same value still raises
                // ProjectModifiedEvent; the same holds for Bit, the function setters and Comment.
                _register = value;
                FireModified();
            }
        }

        public uint Bit
        {
            get => _bit;
            set
            {
                _bit = value;
                FireModified();
            }
        }

        public Rs485ReadFunction ReadFunction
        {
            get => _readFunction;
            set
            {
                _readFunction = value;
                FireModified();
            }
        }

        public Rs485WriteFunction WriteFunction
        {
            get => _writeFunction;
            set
            {
                _writeFunction = value;
                FireModified();
            }
        }

        public IVariableDescriptor StartReadingVariableDescriptor
        {
            get { return _startReadingVariableDescriptor; }
            set { SetStartReadingVariableDescriptor(value); }
        }
        
        private void SetStartReadingVariableDescriptor(IVariableDescriptor value)
        {
            // Reassigning the same descriptor would otherwise remove the existing reference and
            // add a duplicate one.
            if (ReferenceEquals(_startReadingVariableDescriptor, value))
            {
                return;
            }
            // The old descriptor drops this variable's reference before the field changes, so no
            // descriptor keeps pointing at a link this object no longer has.
            _startReadingVariableDescriptor?.RemoveExternalReference(this);
            _startReadingVariableDescriptor = value;
            if (value != null)
            {
                _startReadingVariableDescriptor.AddVariableReference(CreateVariableReference(PropertyStartReadingVariableName, ReferenceAction.ReadWrite));
            }
        }

        public IVariableDescriptor StartWritingVariableDescriptor
        {
            get { return _startWritingVariableDescriptor; }
            set { SetStartWritingVariableDescriptor(value); }
        }
        
        private void SetStartWritingVariableDescriptor(IVariableDescriptor value)
        {
            if (ReferenceEquals(_startWritingVariableDescriptor, value))
            {
                return;
            }
            _startWritingVariableDescriptor?.RemoveExternalReference(this);
            _startWritingVariableDescriptor = value;
            if (value != null)
            {
                _startWritingVariableDescriptor.AddVariableReference(CreateVariableReference(PropertyStartWritingVariableName, ReferenceAction.ReadWrite));
            }
        }

        public IVariableDescriptor RwStatusVariableDescriptor
        {
            get { return _rwStatusVariableDescriptor; }
            set { SetRwStatusVariableDescriptor(value); }
        }
        
        private void SetRwStatusVariableDescriptor(IVariableDescriptor value)
        {
            if (ReferenceEquals(_rwStatusVariableDescriptor, value))
            {
                return;
            }
            _rwStatusVariableDescriptor?.RemoveExternalReference(this);
            _rwStatusVariableDescriptor = value;
            if (value != null)
            {
                // The status link is registered as ReadOnly, while both start links use ReadWrite.
                _rwStatusVariableDescriptor.AddVariableReference(CreateVariableReference(PropertyRwStatusVariableName, ReferenceAction.ReadOnly));
            }
        }

        public string Comment
        {
            get => _comment;
            set
            {
                _comment = value;
                FireModified();
            }
        }

        [Obsolete]
        public IRs485DeviceInfo DeviceModelInfo
        {
            get => _parentModelInfo;
            // The cast throws InvalidCastException for any IRs485DeviceInfo that is not a
            // BaseRs485DeviceModel, but null is accepted.
            set => _parentModelInfo = (BaseRs485DeviceModel)value;
        }

        #endregion

        #region IModbusVariableInfo

        /// <summary>
        /// Returns the enum's underlying value, which is truncated to a byte.
        /// </summary>
        public byte GetReadFunction() => (byte) _readFunction;

        public byte GetWriteFunction() => (byte) _writeFunction;

        public uint GetRegisterNumber()
        {
            // If either function works on coils or discrete inputs, the address is bit-based:
            // register times 16 plus bit. Example: register 3, bit 5 gives 48 | 5 = 53. Bit must
            // stay within 0–15, or the OR spills into the register part.
            if (_readFunction == Rs485ReadFunction.ReadCoilStatus ||
                _readFunction == Rs485ReadFunction.ReadInputStatus ||
                _writeFunction == Rs485WriteFunction.WriteSingleCoil ||
                _writeFunction == Rs485WriteFunction.WriteMultipleCoils)
            {
                return _register*16 | _bit;
            }
            return _register;
        }

        public int GetRegisterCount()
        {
            // The count is in 16-bit Modbus registers: one for discrete and 16-bit integer types,
            // two for float, the stored count for strings, and 0 for any other type.
            switch (_type)
            {
                case VariableType.BinaryDiscrete:
                case VariableType.AnalogShortInteger:
                case VariableType.AnalogUnsignedShortInteger:
                    return 1;
                case VariableType.AnalogString:
                    return _registerCount;
                case VariableType.AnalogFloat:
                    return 2;
                default:
                    return 0;
            }
        }

        internal void SetRegisterCount(int registerCount)
        {
            _registerCount = registerCount;
        }

        #endregion IModbusVariableInfo

        public Rs485VariableModel(VariableType variableType, BaseRs485DeviceModel parentModelInfo)
        {
            _type = variableType;
            _parentModelInfo = parentModelInfo;
            // VariableId is left as Guid.Empty until it is set through its setter.
            _registerCount = variableType == VariableType.AnalogFloat ? 2 : 1;
        }

        /// <summary>
        /// Copies only the addressing and descriptive settings. The Guid and the descriptor links
        /// are not copied, and WritedVariableToChanged returns to its default of true.
        /// </summary>
        public Rs485VariableModel(Rs485VariableModel template, BaseRs485DeviceModel parentModelInfo)
            : this(template._type, parentModelInfo)
        {
            _name = template._name;
            _register = template._register;
            _registerCount = template._registerCount;
            _bit = template._bit;
            _readFunction = template._readFunction;
            _writeFunction = template._writeFunction;
            _comment = template._comment;
        }

        /// <summary>
        /// Leaves the parent and all descriptor fields null; FromSnapshot announces them through
        /// events instead.
        /// </summary>
        private Rs485VariableModel(Rs485VariableSnapshot snapshot)
        {
            _name = snapshot.Name;
            _guid = snapshot.UniqueId;
            _type = snapshot.DataType;
            _register = snapshot.Register;
            _registerCount = snapshot.RegisterCount;
            _bit = snapshot.BitNumber;
            _readFunction = snapshot.ReadFunction;
            _writeFunction = snapshot.WriteFunction;
            _comment = snapshot.Comment;
            _writedVariableToChanged = snapshot.WritedVariableToChanged;
        }

        public static Rs485VariableModel FromSnapshot(Rs485VariableSnapshot snapshot)
        {
            var result = new Rs485VariableModel(snapshot);
            // An empty owner Guid means no parent event is raised, and the parent field stays
            // null.
            if (!Equals(Guid.Empty, snapshot.OwnerDevice))
            {
                // The field handle lets a handler assign the private field directly once the
                // device is found. The field names are plain strings, so renaming a field makes
                // GetField return null and the event carries a default handle.
                DomainEvents.Raise(new ReferenceToRs485DeviceDiscoveredEvent(snapshot.OwnerDevice,
                                                                             result,
                                                                             typeof(Rs485VariableModel).GetField("_parentModelInfo", BindingFlags.NonPublic | BindingFlags.Instance)?.FieldHandle ?? default(RuntimeFieldHandle)));
            }
            if (snapshot.StartReadingVariable != default(Guid))
            {
                // Along with the target Guid, the event carries a reference object built from the
                // owner device's Guid, because the parent object is not attached yet. Its
                // direction matches the one the matching setter uses.
                DomainEvents.Raise(new ReferenceToVariableDiscoveredEvent(snapshot.StartReadingVariable,
                                                                          result,
                                                                          typeof(Rs485VariableModel).GetField("_startReadingVariableDescriptor", BindingFlags.NonPublic | BindingFlags.Instance)?.FieldHandle ?? default(RuntimeFieldHandle),
                                                                          VariableReferenceFromVariable.FromSnapshot(new VariableReferenceFromVariableSnapshot(result, PropertyStartReadingVariableName, snapshot.OwnerDevice, ReferenceToDocumentType.Document, ReferenceAction.ReadWrite))));
            }
            if (snapshot.StartWritingVariable != default(Guid))
            {
                DomainEvents.Raise(new ReferenceToVariableDiscoveredEvent(snapshot.StartWritingVariable,
                                                                          result,
                                                                          typeof(Rs485VariableModel).GetField("_startWritingVariableDescriptor", BindingFlags.NonPublic | BindingFlags.Instance)?.FieldHandle ?? default(RuntimeFieldHandle),
                                                                          VariableReferenceFromVariable.FromSnapshot(new VariableReferenceFromVariableSnapshot(result, PropertyStartWritingVariableName, snapshot.OwnerDevice, ReferenceToDocumentType.Document, ReferenceAction.ReadWrite))));
            }
            if (snapshot.RwStatusVariable != default(Guid))
            {
                DomainEvents.Raise(new ReferenceToVariableDiscoveredEvent(snapshot.RwStatusVariable,
                                                                          result,
                                                                          typeof(Rs485VariableModel).GetField("_rwStatusVariableDescriptor", BindingFlags.NonPublic | BindingFlags.Instance)?.FieldHandle ?? default(RuntimeFieldHandle),
                                                                          VariableReferenceFromVariable.FromSnapshot(new VariableReferenceFromVariableSnapshot(result, PropertyRwStatusVariableName, snapshot.OwnerDevice, ReferenceToDocumentType.Document, ReferenceAction.ReadOnly))));
            }
            return result;
        }

        public Rs485VariableSnapshot CreateSnapshot()
        {
            // Unset links are written as Guid.Empty, which is exactly what FromSnapshot checks to
            // skip an event.
            return new Rs485VariableSnapshot(VariableId, // Invariant
                                             _name, _type, _register, _registerCount, _bit, _readFunction, _writeFunction, // From model
                                             _startReadingVariableDescriptor?.UniqueId ?? Guid.Empty, _startWritingVariableDescriptor?.UniqueId ?? Guid.Empty, _rwStatusVariableDescriptor?.UniqueId ?? Guid.Empty,
                                             _comment,
                                             DeviceUniqueId,
                                             _writedVariableToChanged);
        }

        /// <summary>
        /// The reference records this variable, the property that holds the link, and the parent
        /// device object.
        /// </summary>
        private BaseReferenceToVariableDescriptor CreateVariableReference(string ptopertyName, ReferenceAction referenceDirection)
        {
            return new VariableReferenceFromVariable(this, ptopertyName, _parentModelInfo, ReferenceToDocumentType.Document, referenceDirection);
        }
        
        /// <summary>
        /// Yields the status, start-reading and start-writing descriptors in that order, and skips
        /// any that are null or report IsEmpty.
        /// </summary>
        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            if (_rwStatusVariableDescriptor != null && !_rwStatusVariableDescriptor.IsEmpty)
            {
                yield return _rwStatusVariableDescriptor;
            }
            if (_startReadingVariableDescriptor != null && !_startReadingVariableDescriptor.IsEmpty)
            {
                yield return _startReadingVariableDescriptor;
            }
            if (_startWritingVariableDescriptor != null && !_startWritingVariableDescriptor.IsEmpty)
            {
                yield return _startWritingVariableDescriptor;
            }
        }

        /// <summary>
        /// Goes through the property setters so that reference bookkeeping still runs. Any other
        /// property name throws NotSupportedException.
        /// </summary>
        public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
        {
            switch (propertyName)
            {
                case PropertyRwStatusVariableName:
                    RwStatusVariableDescriptor = variableDescriptor;
                    break;
                case PropertyStartReadingVariableName:
                    StartReadingVariableDescriptor = variableDescriptor;
                    break;
                case PropertyStartWritingVariableName:
                    StartWritingVariableDescriptor = variableDescriptor;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Built with the template constructor, so the clone has an empty VariableId and no
        /// descriptor links.
        /// </summary>
        public IRs485VariableInfo Clone() => new Rs485VariableModel(this, _parentModelInfo);

        /// <summary>
        /// Every call raises a new event, with no batching.
        /// </summary>
        private void FireModified() => DomainEvents.Raise(new ProjectModifiedEvent());

        public override string ToString()
        {
            if (_type == VariableType.BinaryDiscrete)
            {
                // Example: a discrete variable on register 10, bit 3 prints as its name followed
                // by "[10;3 " and the type description.
                return $"{_name}[{_register};{_bit} {EnumHelper.GetDescription(_type)}]";
            }
            return $"{_name}[{_register} {EnumHelper.GetDescription(_type)}]";
        }
    }
}
