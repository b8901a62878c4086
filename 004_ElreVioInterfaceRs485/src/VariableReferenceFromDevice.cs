/*
 * Describes references held in a PLC configuration to an RS485 device or to one variable of such a
 * device. Both kinds keep the device model in the shared base field and use it to build a display
 * path from format resources. They compare their target by object identity and write a variable
 * descriptor into that target under a stored property name, and ClearReference nulls the same
 * named property through reflection. A variable reference restored from a snapshot starts without
 * a device, and FromSnapshot raises a domain event with the owner device id and the device field
 * handle so that a handler can fill it in.
 */
using System;
using System.Reflection;
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using Owen.ProgrammableRelay;
using ElreVio.InterfaceRs485.Properties;

namespace ElreVio.InterfaceRs485
{
    [Serializable]
    internal abstract class BaseVariableRefFromMasterModbus : BaseReferenceToVariableDescriptor
    {
        /// <summary>
        /// Protected readonly so derived classes can read it; it stays null when the constructor
        /// without a device is used.
        /// </summary>
        protected readonly BaseRs485DeviceModel _deviceInfo;

        /// <summary>
        /// Leaves _deviceInfo null; the snapshot path of VariableReferenceFromVariable uses this
        /// constructor.
        /// </summary>
        protected BaseVariableRefFromMasterModbus(ReferenceToDocumentType referenceType,
            ReferenceAction referenceDirection) :
            base(referenceType, referenceDirection)
        {
        }

        protected BaseVariableRefFromMasterModbus(
            BaseRs485DeviceModel deviceInfo,
            ReferenceToDocumentType referenceType,
            ReferenceAction referenceDirection) :
            base(referenceType, referenceDirection)
        {
            _deviceInfo = deviceInfo;
        }
    }

    /// <summary>
    /// Описывает ссылку на прибор по электронному интерфейсу RS485
    /// Ссылка размещается в конфигурации формируемой для прибора ПЛК
    /// </summary>
    [Serializable]
    internal sealed class VariableReferenceFromDevice : BaseVariableRefFromMasterModbus, ICopyVariableReferenceTo
    {
        /// <summary>
        /// Name of the device property that the reference stands for; CopyTo, ClearReference,
        /// Equals and GetHashCode all use it.
        /// </summary>
        private readonly string _propertyName;

        public VariableReferenceFromDevice(
            BaseRs485DeviceModel deviceInfo,
            string propertyName,
            ReferenceToDocumentType referenceType,
            ReferenceAction referenceDirection) :
            base(deviceInfo, referenceType, referenceDirection)
        {
            _propertyName = propertyName;
        }

        /// <returns>Путь до устройства.</returns>
        public override string GetPath()
        {
            // The interface model itself is a format argument, so its string form appears in the
            // path, followed by the device name.
            IModelInfo interfaceModel = _deviceInfo.GetInterfaceRs485Model();
            return string.Format(
                Resources.String5,
                interfaceModel, 
                _deviceInfo.Name);
            }

        public override bool EqualsTarget(object target)
        {
            // True only for the very same device object, not for an equal copy.
            return ReferenceEquals(_deviceInfo, target);
        }
        
        #region ICopyVariableReferenceTo

        public void CopyTo(IVariableDescriptor variableDescriptor)
        {
            // Only a device that is an IVariableDescriptorContainer can take the descriptor, and
            // any other device type throws InvalidOperationException.
            var info = _deviceInfo as IVariableDescriptorContainer;
            if (info == null)
            {
                throw new InvalidOperationException();
            }
            info.SetVariableDescriptor(_propertyName, variableDescriptor);
        }

        #endregion

        #region Equatable

        /// <summary>
        /// Two references are equal when they point to the same device object and carry the same
        /// property name, compared ordinally and case-sensitively.
        /// </summary>
        public override bool Equals(object obj)
        {
            var reference = obj as VariableReferenceFromDevice;
            return reference != null
                   && ReferenceEquals(reference._deviceInfo, _deviceInfo)
                   && string.Equals(reference._propertyName, _propertyName);
        }
        
        public override int GetHashCode()
        {
            // Hashes only the property name, which is consistent with Equals because equal
            // references always share it; references to different devices with the same property
            // name collide.
            return _propertyName == null ? 0 : _propertyName.GetHashCode();
        }

        #endregion

        #region Serialize

        public override void ClearReference()
        {
            // Looks up a public instance property by name on the device's runtime type; if none is
            // found nothing happens, otherwise it is set to null, and a null name makes
            // GetProperty throw ArgumentNullException.
            var propertyInfo = _deviceInfo.GetType().GetProperty(_propertyName);
            propertyInfo?.SetValue(_deviceInfo, null);
        }
        
        #endregion
    }

    /// <summary>
    /// Описывает ссылку на переменную устройства по электронному интерфейсу RS485.
    /// Ссылка размещается в конфигурации формируемой ПЛК
    /// </summary>
    [Serializable]
    internal sealed class VariableReferenceFromVariable : BaseVariableRefFromMasterModbus, ICopyVariableReferenceTo
    {
        /// <summary>
        /// The variable this reference points to; EqualsTarget, Equals and hashing use it instead
        /// of the device.
        /// </summary>
        private readonly IRs485VariableInfo _variableInfo;
        private readonly string _propertyName;

        public VariableReferenceFromVariable(
            IRs485VariableInfo variableInfo,
            string propertyName,
            BaseRs485DeviceModel deviceInfo,
            ReferenceToDocumentType referenceType,
            ReferenceAction referenceDirection) :
            base(deviceInfo, referenceType, referenceDirection)
        {
            _variableInfo = variableInfo;
            _propertyName = propertyName;
        }

        /// <summary>
        /// Calls the base constructor without a device, so _deviceInfo stays null until it is set
        /// from outside this class.
        /// </summary>
        private VariableReferenceFromVariable(VariableReferenceFromVariableSnapshot snapshot)
            : base(snapshot.ReferenceType, snapshot.ReferenceDirection)
        {
            _variableInfo = snapshot.VariableInfo;
            _propertyName = snapshot.PropertyName;
        }

        internal static VariableReferenceFromVariable FromSnapshot(VariableReferenceFromVariableSnapshot snapshot)
        {
            var result = new VariableReferenceFromVariable(snapshot);
            // With an empty owner id no event is raised and the device field stays null, so
            // GetPath would then fail on _deviceInfo.
            if (snapshot.OwnerDevice != Guid.Empty)
            {
                // The event carries the owner id, the new reference and the handle of _deviceInfo.
                // GetField finds this protected base-class field with these binding flags, and a
                // default handle is used if the lookup returns null.
                DomainEvents.Raise(new ReferenceToRs485DeviceDiscoveredEvent(
                    snapshot.OwnerDevice,
                    result,
                    typeof(VariableReferenceFromVariable).GetField(nameof(_deviceInfo),
                            BindingFlags.NonPublic | BindingFlags.Instance)
                        ?.FieldHandle ?? default(RuntimeFieldHandle)));
            }

            return result;
        }

        #region Serialize

        public override void ClearReference()
        {
            // Same reflection clearing as in the device reference, applied to the variable object
            // instead.
            var propertyInfo = _variableInfo.GetType().GetProperty(_propertyName);
            propertyInfo?.SetValue(_variableInfo, null);
        }

        #endregion

        /// <returns>Путь до переменной устройства.</returns>
        public override string GetPath()
        {
            IModelInfo interfaceModel = _deviceInfo.GetInterfaceRs485Model();
            // The path has three format arguments: the interface model, the device name and the
            // variable name.
            return string.Format(
                Resources.String6,
                interfaceModel, _deviceInfo.Name, _variableInfo.Name);
        }

        public override bool EqualsTarget(object target)
        {
            // Matches only the same variable object, even though the reference also holds a
            // device.
            return ReferenceEquals(_variableInfo, target);
        }

        #region ICopyVariableReferenceTo

        public void CopyTo(IVariableDescriptor variableDescriptor)
        {
            // A variable that is not an IVariableDescriptorContainer throws
            // InvalidOperationException.
            var info = _variableInfo as IVariableDescriptorContainer;
            if (info == null)
            {
                throw new InvalidOperationException();
            }
            info.SetVariableDescriptor(_propertyName, variableDescriptor);
        }

        #endregion

        #region Equatable

        public override bool Equals(object obj)
        {
            var reference = obj as VariableReferenceFromVariable;
            // Equality ignores the device: the same variable object and the same property name are
            // enough.
            return reference != null
                   && ReferenceEquals(reference._variableInfo, _variableInfo)
                   && string.Equals(reference._propertyName, _propertyName);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Variable hash times 397, xor property name hash, with a null part counting as 0;
                // unchecked keeps the product wrapping on overflow even in a checked build.
                return ((_variableInfo != null ? _variableInfo.GetHashCode() : 0)*397)
                       ^ (_propertyName != null ? _propertyName.GetHashCode() : 0);
            }
        }

        #endregion
    }
}
