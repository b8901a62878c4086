/*
 * Holds the settings of one analog input channel (filter, work mode, sensor type, scale limits,
 * two levels, decimal point and comment) and exposes them to a device-parameter layer. Property
 * setters mark the model as modified. The work-mode setter also lets subscribers veto the change
 * and then announces it. GetDeviceParameters builds one parameter per setting, fills it with the
 * current value and hooks its ValueChanged, so text coming back is parsed into the matching field.
 * Parse failures are collected and read out as HTML through GetErrors, and snapshots copy all
 * settings in and out for storage.
 */
using ElreVio.InputOutputModule.Enums;
using ElreVio.InputOutputModule.Presenters;
using ElreVio.InputOutputModule.Properties;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace ElreVio.InputOutputModule.Models
{
    /// <summary>
    /// Binary-serializable. The fields marked NonSerialized (the modified flag, the error list and
    /// the event handlers) start empty after deserialization, and OnDeserialized recreates the
    /// error list.
    /// </summary>
    [Serializable]
    public sealed class AnalogInputModel : IModelInfo
    {
        /// <summary>
        /// These are the scale limits a current sensor gets on creation, and again whenever the
        /// presenter switches back to that sensor.
        /// </summary>
        internal const float LowLimitDefaultValue = 0.0f;
        internal const float HighLimitDefaultValue = 1f;

        [NonSerialized]
        private bool _isModified;

        /// <summary>
        /// Channel number passed to every parameter the factory creates, so all eight parameters of
        /// one channel share it.
        /// </summary>
        private readonly int _parameterIndex;

        [NonSerialized]
        private List<string> _errorMessages;

        private float _filter;
        private TypeInputEnum _workMode;
        private TypeSensorEnum _sensorType;
        private float _lowLimit;
        private float _highLimit;
        private int _dotValue;
        private string _comment;

        [field: NonSerialized]
        public event EventHandler WorkModeChanged;

        [field: NonSerialized]
        public event Action<object, ActionEventArgs<TypeInputEnum>> WorkModeChanging;

        public float Filter
        {
            get => _filter;
            set
            {
                _filter = value;
                _isModified = true;
            }
        }

        public float Level0
        {
            get
            { 
                return _level0;
            }
            set
            {
                _level0 = value;
                _isModified = true;
            }
        }

        public float Level1
        {
            get
            { 
                return _level1;
            }
            set
            {   
                _level1 = value;
                _isModified = true;
            }
        }

        public TypeInputEnum WorkMode
        {
            get => _workMode;
            set
            {
                // Setting the current mode again raises neither event and leaves IsModified alone.
                if (_workMode == value) return;
                // A veto stops here, before the field, the flag or WorkModeChanged are touched.
                if (!FireWorkModeChanging(value)) return;
                _workMode = value;
                _isModified = true;
                FireWorkModeChanged();
            }
        }

        public TypeSensorEnum SensorType
        {
            get => _sensorType;
            set
            {
                if (_sensorType == value) { return; }
                    _sensorType = value;
                _isModified = true;
            }
        }

        public float LowLimit
        {
            get => _lowLimit;
            set
            {
                _lowLimit = value;
                _isModified = true;
            }
        }

        public float HighLimit
        {
            get => _highLimit;
            set
            {
                _highLimit = value;
                _isModified = true;
            }
        }

        public int DotValue
        {
            get => _dotValue;
            set
            {
                _dotValue = value;
                _isModified = true;
            }
        }

        public string Comment
        {
            get => _comment;
            set
            {
                // Uses a culture-aware comparison. Equal text, or two nulls, counts as no change,
                // so IsModified stays as it was.
                if (string.Equals(_comment, value, StringComparison.CurrentCulture))
                {
                    return;
                }

                _comment = value;
                _isModified = true;
            }
        }

        /// <summary>
        /// These defaults sit at the top of the ranges the presenter accepts: 1..8 for Level0 and
        /// 2..9 for Level1.
        /// </summary>
        private float _level0 = 8f;
        private float _level1 = 9f;

        /// <summary>
        /// New inputs start in analog mode with a current sensor (scale limits 0 and 1) and a filter
        /// of 0.01, the least value the presenter allows.
        /// </summary>
        public AnalogInputModel(int parameterIndex)
        {
            _workMode = TypeInputEnum.Analogue;
            _sensorType = TypeSensorEnum.Current;
            _highLimit = HighLimitDefaultValue;
            _filter = 0.01f;
            _parameterIndex = parameterIndex;
            // The error list is created here, so GetErrors and AddErrorMessage find a list on
            // every newly constructed instance.
            _errorMessages = new List<string>();
        }

        /// <summary>
        /// Chains to the public constructor first so the error list exists, then overwrites every
        /// setting from the snapshot. IsModified stays false.
        /// </summary>
        internal AnalogInputModel(AnalogInputModelSnapshot snapshot)
            : this(snapshot.ParameterIndex)
        {
            _comment = snapshot.Comment;
            _dotValue = snapshot.DotValue;
            _filter = snapshot.Filter;
            _highLimit = snapshot.HighLimit;
            _level0 = snapshot.Level0;
            _level1 = snapshot.Level1;
            _lowLimit = snapshot.LowLimit;
            _sensorType = snapshot.SensorType;
            _workMode = snapshot.WorkMode;
        }

        /// <summary>
        /// Copies every setting, including the parameter index. The modified flag, the errors and
        /// the event subscribers are not part of the snapshot.
        /// </summary>
        public AnalogInputModelSnapshot CreateSnapshot()
        {
            return new AnalogInputModelSnapshot(
                _parameterIndex,
                _filter,
                _level0,
                _level1,
                _workMode,
                _sensorType,
                _lowLimit,
                _highLimit,
                _dotValue,
                _comment);
        }

        /// <summary>
        /// After binary deserialization the NonSerialized list is null, so it is recreated before
        /// any parameter handler or GetErrors uses it.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            _errorMessages = new List<string>();
        }

        private bool FireWorkModeChanging(TypeInputEnum newValue)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // invocation list.
            var workModeChanging = WorkModeChanging;
            if (workModeChanging == null)
            {
                return true;
            }

            // All subscribers receive this one args object, so whatever Canceled holds after the
            // last handler returns decides the outcome.
            var args = new ActionEventArgs<TypeInputEnum>(newValue);
            workModeChanging(this, args);
            return !args.Canceled;
        }

        private void FireWorkModeChanged()
        {
            var workModeChanged = WorkModeChanged;
            workModeChanged?.Invoke(this, EventArgs.Empty);
        }

        internal string GetErrors()
        {
            // Joins the messages with an HTML line break. An empty list gives an empty string.
            return string.Join("<br/>", _errorMessages);
        }

        #region IMeterModelInfo Members

        public bool IsModified
        {
            get => _isModified;
            // The public setter lets the owner clear the flag after saving or writing the
            // settings.
            set => _isModified = value;
        }

        #endregion IMeterModelInfo Members

        #region IModelInfo Members

        /// <see cref="IModelInfo.ParentModelInfo"/>
        public IModelInfo ParentModelInfo => null;

        /// <see cref="IModelInfo.CreateNodeContainer"/>
        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            // Returns no node container, and GetModelChildren returns an empty list, so an input
            // is a leaf in the model tree.
            return null;
        }

        /// <see cref="IModelInfo.GetModelChildren"/>
        public IList<IModelInfo> GetModelChildren()
        {
            return new List<IModelInfo>();
        }

        /// <see cref="IModelInfo.GetDeviceParameters"/>
        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // Because the method is an iterator, this clear and each parameter creation run only
            // as the caller enumerates. Nothing happens before the first MoveNext, and enumerating
            // twice creates a second set of parameters with another set of handlers.
            _errorMessages.Clear();

            var inFilterThreshold = parameterFactory.Create("F.tAu", typeof(float),
                _parameterIndex, Resources.String9, false);
            // The value is assigned before the handler is attached, so this initial text is not
            // parsed back. Values are written with the current culture, and ParseParameter turns a
            // comma into a dot, so a value written as "0,01" reads back as 0.01.
            inFilterThreshold.Value = _filter.ToString(CultureInfo.CurrentCulture);
            inFilterThreshold.ValueChanged +=
                delegate (object sender, EventArgs args) { ParseParameter((IParameter) sender, ref _filter); };
            yield return inFilterThreshold;

            var inSensor = parameterFactory.Create("in-t", typeof(TypeSensorEnum),
                _parameterIndex, Resources.String14, false);
            // Enums travel as their integer value, which the sensor and work-mode handlers parse
            // back.
            inSensor.Value = ((int) _sensorType).ToString(CultureInfo.CurrentCulture);
            inSensor.ValueChanged += OnTypeSensorChanged;
            yield return inSensor;

            var iInMode = parameterFactory.Create("in.m", typeof(TypeInputEnum),
                _parameterIndex, Resources.String17, false);
            iInMode.Value = ((int) _workMode).ToString(CultureInfo.CurrentCulture);
            iInMode.ValueChanged += OnWorkModeChanged;
            yield return iInMode;

            var iInLow = parameterFactory.Create("ain.l", typeof(float),
                _parameterIndex, Resources.String18, false);
            iInLow.Value = _lowLimit.ToString(CultureInfo.CurrentCulture);
            iInLow.ValueChanged += delegate (object sender, EventArgs args) { ParseParameter((IParameter) sender, ref _lowLimit); };
            yield return iInLow;

            var iInHigh = parameterFactory.Create("ain.h", typeof(float),
                _parameterIndex, Resources.String19, false);
            iInHigh.Value = _highLimit.ToString(CultureInfo.CurrentCulture);
            iInHigh.ValueChanged += delegate (object sender, EventArgs args) { ParseParameter((IParameter) sender, ref _highLimit); };
            yield return iInHigh;

            var iInLevel0 = parameterFactory.Create("A.0L", typeof(float),
                _parameterIndex, Resources.String20, false);
            iInLevel0.Value = _level0.ToString(CultureInfo.CurrentCulture);
            iInLevel0.ValueChanged += delegate (object sender, EventArgs args) { ParseParameter((IParameter) sender, ref _level0); };
            yield return iInLevel0;

            var iInLevel1 = parameterFactory.Create("A.1L", typeof(float),
                _parameterIndex, Resources.String21, false);
            iInLevel1.Value = _level1.ToString(CultureInfo.CurrentCulture);
            iInLevel1.ValueChanged += delegate (object sender, EventArgs args) { ParseParameter((IParameter) sender, ref _level1); };
            yield return iInLevel1;

            // This parameter is typed as byte and parsed back with byte.Parse, so text outside
            // 0..255 is reported as an error.
            var iInDot = parameterFactory.Create("dot", typeof(byte),
                _parameterIndex, Resources.String13, false);
            iInDot.Value = _dotValue.ToString(CultureInfo.CurrentCulture);
            iInDot.ValueChanged += OnDotValueChanged;
            yield return iInDot;
        }

        #endregion IModelInfo Members

        private void OnDotValueChanged(object sender, EventArgs eventArgs)
        {
            // On any parse failure the field keeps its previous value and the message is added to
            // the error list. For example, "300" overflows a byte.
            var parameter = (IParameter)sender;
            Exception exception = null;
            try
            {
                _dotValue = byte.Parse(parameter.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (FormatException e)
            {
                exception = e;
            }
            catch (OverflowException e)
            {
                exception = e;
            }

            if (exception != null)
            {
                AddErrorMessage(parameter.Name, exception.GetBaseException().Message);
            }
        }

        private void OnTypeSensorChanged(object sender, EventArgs eventArgs)
        {
            var parameter = (IParameter) sender;
            Exception exception = null;
            try
            {
                // Parsed with the invariant culture as a plain integer, the same form
                // GetDeviceParameters writes.
                _sensorType = (TypeSensorEnum) int.Parse(parameter.Value, NumberStyles.Integer,
                    CultureInfo.InvariantCulture);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (FormatException e)
            {
                exception = e;
            }
            catch (OverflowException e)
            {
                exception = e;
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (exception != null)
            {
                AddErrorMessage(parameter.Name, exception.GetBaseException().Message);
            }
        }

        private void OnWorkModeChanged(object sender, EventArgs eventArgs)
        {
            var parameter = (IParameter) sender;
            Exception exception = null;
            try
            {
                // Writes the field directly, so WorkModeChanging and WorkModeChanged are not
                // raised and IsModified is not set.
                _workMode = (TypeInputEnum) int.Parse(parameter.Value, NumberStyles.Integer,
                    CultureInfo.InvariantCulture);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (FormatException e)
            {
                exception = e;
            }
            catch (OverflowException e)
            {
                exception = e;
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (exception != null)
            {
                AddErrorMessage(parameter.Name, exception.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Shared by the five float parameters. A comma is turned into a dot and the text is parsed
        /// with the invariant culture, so "12,5" gives 12.5.
        /// </summary>
        private void ParseParameter(IParameter parameter, ref float value)
        {
            Exception exception = null;
            var result = 0.0f;

            try
            {
                result = float.Parse(
                    parameter.Value.Replace(',', '.'),
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (FormatException e)
            {
                exception = e;
            }
            catch (OverflowException e)
            {
                exception = e;
            }

            if (exception != null)
            {
                AddErrorMessage(parameter.Name, exception.GetBaseException().Message);
                // Returning here leaves the ref target at its previous value.
                return;
            }

            value = result;
        }

        private void AddErrorMessage(string parameterName, string errorMessage)
        {
            // Each entry is HTML: a bold prefix holding the parameter name, followed by the
            // exception text.
            _errorMessages.Add(string.Format("<b>{0} {1}.</b> {2}",
                Owen.ExternalInterfaces.Properties.Resources.ReadFromParameterError,
                parameterName,
                errorMessage));
        }
    }
}
