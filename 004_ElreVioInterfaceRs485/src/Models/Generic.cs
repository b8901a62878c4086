/*
 * Defines an exception for objects left unresolved during configuration deserialization, plus two
 * sealed RS485 device models derived from BaseRs485DeviceModel. Both models pass their name-based,
 * template-copy, snapshot and serialization constructors straight to the base class. Each
 * overrides GetDeviceParameters, an iterator that clears _parameterValueConverters and then
 * creates parameters through the supplied factory, registering one converter per parameter as it
 * yields it. The old-scheme model yields only an address, while Rs485DeviceModel yields four
 * master-mode or three slave-mode parameters indexed from the slot number and the device's
 * position under its parent.
 */
using Owen.ExternalInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

namespace ElreVio.InterfaceRs485.Models
{
    /// <summary>
    /// This exception is thrown when unresolved objects are found during configuration deserialization
    /// </summary>
    class ObjeсtWasNotResolvedException : Exception
    {
        public ObjeсtWasNotResolvedException()
        {
        }
        public ObjeсtWasNotResolvedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the inner exception so the underlying deserialization failure stays available to
        /// whoever catches this one.
        /// </summary>
        public ObjeсtWasNotResolvedException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Interface RS485 for Master mode,
    /// but is Old Scheme
    /// </summary>
    [Serializable()]
    public sealed class OldRs485DeviceModel : ElreVio.InterfaceRs485.Models.BaseRs485DeviceModel
    {
        private const int SchemeVersion = 1;

        /// <summary>
        /// Master mode default constructor
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="interfaceModel"></param>
        /// <param name="deviceNodeContainerFactory"></param>
        public OldRs485DeviceModel(string deviceName, ElreVio.InterfaceRs485.Models.BaseInterfaceRs485Model interfaceModel,
            INodeContainerFactory deviceNodeContainerFactory) : 
            base(deviceName, interfaceModel, deviceNodeContainerFactory)
        {
        }
        /// <summary>
        /// Master mode copy constructor
        /// </summary>
        /// <param name="template"></param>
        /// <param name="interfaceModel"></param>
        /// <param name="deviceNodeContainerFactory"></param>
        public OldRs485DeviceModel(ElreVio.InterfaceRs485.Models.BaseRs485DeviceModel template, ElreVio.InterfaceRs485.Models.BaseInterfaceRs485Model interfaceModel,
            INodeContainerFactory deviceNodeContainerFactory) : 
            base(template, interfaceModel, deviceNodeContainerFactory)
        {
        }
        /// <summary>
        /// Constructs object from Snapshot
        /// </summary>
        /// <param name="snapshot"></param>
        /// <param name="devicePresenterFactory"></param>
        public OldRs485DeviceModel(Rs485DeviceSnapshot snapshot,
            Owen.ExternalInterfaces.INodeContainerFactory devicePresenterFactory) : base(snapshot, devicePresenterFactory)
        {
        }

        /// <summary>
        /// Constructs object from SerializationInfo
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        private OldRs485DeviceModel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Because this is an iterator, nothing runs until the caller enumerates, so the converter
        /// list is rebuilt only on enumeration, and a partial enumeration leaves it partly filled.
        /// </summary>
        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // Clearing first means a second enumeration replaces the converters instead of adding
            // duplicates, so the list only ever matches the parameters from the latest
            // enumeration.
            _parameterValueConverters.Clear();

            // Unlike Rs485DeviceModel, which derives the index from slot and device position, the
            // single address parameter here is always created with index -1.
            var addrParameter = parameterFactory.Create(Properties.Resources.Rs485Device_addr, typeof(byte), -1, Properties.Resources.Rs485Device_addrDesc, false);
            // The byte cast keeps only the low eight bits in the default unchecked context, so an
            // address of 300 would be written as 44. The invariant culture keeps the text free of
            // locale formatting.
            addrParameter.Value = ((byte)_address).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The converter is given the parameter, this model and the name of the Address
            // property, taken from a lambda rather than a string literal.
            _parameterValueConverters.Add(new Converters.UIntValueConverter(addrParameter, this, Owen.General.ExtensionMethods.GetPropertyName<uint>(() => Address)));
            yield return addrParameter;
        }
    }

    /// <summary>
    /// Interface RS485 for Master and Slave modes 
    /// </summary>
    [Serializable()]
    public sealed class Rs485DeviceModel : ElreVio.InterfaceRs485.Models.BaseRs485DeviceModel
    {
        /// <summary>
        /// Master mode default constructor
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="interfaceModel"></param>
        /// <param name="deviceNodeContainerFactory"></param>
        public Rs485DeviceModel(string deviceName, ElreVio.InterfaceRs485.Models.BaseInterfaceRs485Model interfaceModel,
            INodeContainerFactory deviceNodeContainerFactory) : 
            base(deviceName, interfaceModel, deviceNodeContainerFactory)
        {
        }
        /// <summary>
        /// Master mode copy constructor
        /// </summary>
        /// <param name="template"></param>
        /// <param name="interfaceModel"></param>
        /// <param name="deviceNodeContainerFactory"></param>
        public Rs485DeviceModel(ElreVio.InterfaceRs485.Models.BaseRs485DeviceModel template, ElreVio.InterfaceRs485.Models.BaseInterfaceRs485Model interfaceModel,
            INodeContainerFactory deviceNodeContainerFactory) : 
            base(template, interfaceModel, deviceNodeContainerFactory)
        {
        }

        /// <summary>
        ///  Constructs object from SerializationInfo
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        private Rs485DeviceModel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructs object from Snapshot
        /// </summary>
        /// <param name="snapshot"></param>
        /// <param name="devicePresenterFactory"></param>
        public Rs485DeviceModel(Rs485DeviceSnapshot snapshot,
            Owen.ExternalInterfaces.INodeContainerFactory devicePresenterFactory) : base(snapshot, devicePresenterFactory)
        {
        }

        /// <summary>
        /// The current mode picks the parameter set: Master yields address, attempts, polling and
        /// timeout, and any other mode yields address and the two elder-forward flags. Every
        /// yielded parameter gets a matching converter in _parameterValueConverters.
        /// </summary>
        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            _parameterValueConverters.Clear();

            // slotCoeff starts equal to the slot number, which is already the final parameter
            // index in the non-master branch.
            int slot = GetSlotNumber(), slotCoeff = slot;
            if (_mode == Owen.ExternalInterfaces.Rs485Mode.Master)
            {
                // This device's position among the parent's children becomes part of the index.
                // The lookup, and the exception below, happen when enumeration starts, not when
                // the method is called.
                int deviceIndex = _parentModelInfo.GetModelChildren().IndexOf(this);
                if (deviceIndex < 0)
                {
                    throw new ArgumentException(Properties.Resources.DeviceModelNotFound);
                }
                
                // The master index is deviceIndex + 16 * slot. For slot 2 and the third child
                // (deviceIndex 2), the index is 34. Indices from different slots cannot collide
                // while deviceIndex stays below 16.
                slotCoeff = 16 * slot;

                // All four master parameters share the same index and differ only by their
                // resource name and description.
                var addrParameter = parameterFactory.Create(Properties.Resources.Rs485Device_masteAaddr, typeof(byte), deviceIndex + slotCoeff, Properties.Resources.Rs485Device_masteAaddrDesc, false);
                addrParameter.Value = ((byte)_address).ToString(System.Globalization.CultureInfo.InvariantCulture);
                _parameterValueConverters.Add(new Converters.UIntValueConverter(addrParameter, this, Owen.General.ExtensionMethods.GetPropertyName<uint>(() => Address)));
                yield return addrParameter;

                // The attempts value is written through a byte cast, so only its low eight bits
                // are shown, and its converter is bound through the PropertyAttemptsName constant.
                var attemptsParameter = parameterFactory.Create(Properties.Resources.Rs485Device_attempts, typeof(byte), deviceIndex + slotCoeff, Properties.Resources.Rs485Device_attemptsDesc, false);
                attemptsParameter.Value = ((byte)_attempts).ToString(System.Globalization.CultureInfo.InvariantCulture);
                _parameterValueConverters.Add(new Converters.UIntValueConverter(attemptsParameter, this, PropertyAttemptsName));
                yield return attemptsParameter;

                // Polling and timeout are UInt16 parameters, so their values are truncated to
                // sixteen bits (0 to 65535) before formatting.
                var pollingParameter = parameterFactory.Create(Properties.Resources.Rs485Device_polling, typeof(UInt16), deviceIndex + slotCoeff, Properties.Resources.Rs485Device_pollingDesc, false);
                pollingParameter.Value = ((UInt16)_polling).ToString(System.Globalization.CultureInfo.InvariantCulture);
                _parameterValueConverters.Add(new Converters.UIntValueConverter(pollingParameter, this, PropertyPollingName));
                yield return pollingParameter;

                // Timeout follows the same pattern as polling, reading _timeOut and binding its
                // converter through PropertyTimeoutName.
                var timeoutParameter = parameterFactory.Create(Properties.Resources.Rs485Device_timeout, typeof(UInt16), deviceIndex + slotCoeff, Properties.Resources.Rs485Device_timeoutDesc, false);
                timeoutParameter.Value = ((UInt16)_timeOut).ToString(System.Globalization.CultureInfo.InvariantCulture);
                _parameterValueConverters.Add(new Converters.UIntValueConverter(timeoutParameter, this, PropertyTimeoutName));
                yield return timeoutParameter;
            }
            else
            {
                // In this branch the parameter index is the bare slot number, with no device
                // position added.
                var addrParameter = parameterFactory.Create(Properties.Resources.Rs485Device_addr, typeof(byte), slotCoeff, Properties.Resources.Rs485Device_addrDesc, false);
                addrParameter.Value = ((byte)_address).ToString(System.Globalization.CultureInfo.InvariantCulture);
                _parameterValueConverters.Add(new Converters.UIntValueConverter(addrParameter, this, Owen.General.ExtensionMethods.GetPropertyName<uint>(() => Address)));
                yield return addrParameter;

                var eldRegParameter = parameterFactory.Create(Properties.Resources.Rs485Device_eldRegFwd, typeof(byte), slotCoeff, Properties.Resources.Rs485Device_eldRegFwdDesc, false);
                // The flag is encoded as "1" when _isElderRegForward is true and "0" otherwise,
                // which the BooleanValueConverter below is paired with.
                eldRegParameter.Value = _isElderRegForward ? "1" : "0";
                _parameterValueConverters.Add(new Converters.BooleanValueConverter(eldRegParameter, this, PropertyEldRegFwdName));
                yield return eldRegParameter;

                var eldModeParameter = parameterFactory.Create(Properties.Resources.Rs485Device_eldByteFwd, typeof(byte), slotCoeff, Properties.Resources.Rs485Device_eldByteFwdDesc, false);
                // This flag is stored inverted: "0" means _isElderByteForward is true. The
                // converter therefore gets InvertValue = true, so the text and the model flag are
                // read with the same inversion.
                eldModeParameter.Value = _isElderByteForward ? "0" : "1";
                _parameterValueConverters.Add(new Converters.BooleanValueConverter(eldModeParameter, this, PropertyEldByteFwdName) { InvertValue = true });
                yield return eldModeParameter;
            }
        }
    }
}
