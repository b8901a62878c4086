/*
 * Properties for an output that runs either as a plain discrete output or as PWM, stored in a
 * PwmAnalogOutputModel. Switching TypeDiscrete first asks the owning element to change its port
 * type, then updates the model and notifies the element; a refusal is reported through the
 * DataError event instead. The PWM period and minimum impulse are shown only in PWM mode, and IsOn
 * reads a raw output value according to the current mode. The element reference isn't serialized
 * and is restored by OnDeserialized after Clone.
 */
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Properties;
using ElreVio.InputOutputModule.Serialization;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Descriptions.DynamicElements;
using Owen.General.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json;

namespace ElreVio.InputOutputModule.ElementProperties
{
    /// <summary>
    /// Output modes; Discret is 0 and PWM is 1.
    /// </summary>
    public enum ModeDiscreteOutput
    {
        [MyDescription(nameof(Resources.String3))]
        Discret,
        [MyDescription(nameof(Resources.PWM))]
        PWM
    }

    [Serializable]
    internal sealed class PwmAnalogOutputProperties : BaseElementProperties, IDataErrorPublisher,
        Owen.ExternalInterfaces.Interfaces.IOutputStateProperty, IModelSerializable
    {
        #region readonlyFieldsAndProperties

        private readonly PwmAnalogOutputModel _model;
        [NonSerialized]
        private IDynamicElement _dynamicElement;

        #endregion

        #region OutputMode

        /// <summary>
        /// Тип дискретного выхода 
        /// </summary>
        [MyCategory(nameof(Resources.String8))]
        [MyDisplayName(nameof(Resources.OutputMode))]
        [MyDescription(nameof(Resources.OutputModeDescription))]
        [TypeConverter(typeof(EnumTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        public ModeDiscreteOutput TypeDiscrete
        {
            // RefreshProperties.All makes the grid reload its property list after a change, so
            // PeriodPwm and MinimumImpulsePwm appear or vanish through their DependentBrowsable
            // attributes.
            get => _model.DiscreteMode;

            set
            {
                // Setting the current mode again does nothing, so the element is neither asked nor
                // notified.
                if (_model.DiscreteMode == value)
                {
                    return;
                }

                ModeDiscreteOutput oldValue;

                try
                {
                    // The port type changes before the model, so if the element refuses with
                    // InvalidOperationException the message goes to DataError subscribers and the
                    // mode stays as it was.
                    _dynamicElement.SetPortType(value == ModeDiscreteOutput.Discret ? Owen.ProgrammableRelay.VariableType.Discret :
                        Owen.ProgrammableRelay.VariableType.PwmOutput);
                }
                catch (InvalidOperationException ex)
                {
                    Publish(ex.Message);
                    return;
                }

                oldValue = _model.DiscreteMode;
                _model.DiscreteMode = value;

                // The element is told which property changed and its previous value.
                _dynamicElement.OnPropertyTypeValueChanged(this, nameof(TypeDiscrete), oldValue);
            }
        }

        private bool ShouldSerializeTypeDiscrete() => false;
        #endregion

        #region PeriodPwm

        [MyCategory(nameof(Resources.String8))]
        [MyDisplayName(nameof(Resources.PWMTitle))]
        [MyDescription(nameof(Resources.PWMDescription))]
        [DependentBrowsable(NameProperty = nameof(TypeDiscrete), Value = ModeDiscreteOutput.PWM)]
        [Int32Range(MinValue = 0, MaxValue = 65535)]
        [TypeConverter(typeof(Int32ValueConverter))]
        public int PeriodPwm { get => _model.PeriodPwm; set => _model.PeriodPwm = value; }

        /// <summary>
        /// The default is 1000: only other values count as changed, and Reset writes 1000 back.
        /// </summary>
        private bool ShouldSerializePeriodPwm() => _model.PeriodPwm != 1000;

        private void ResetPeriodPwm() => _model.PeriodPwm = 1000;

        #endregion

        #region MinimumImpulsePwm

        [MyCategory(nameof(Resources.String8))]
        [MyDisplayName(nameof(Resources.PWMMinImpulse))]
        [MyDescription(nameof(Resources.PWMMinImpulseDescription))]
        [TypeConverter(typeof(Int32ValueConverter))]
        [Int32Range(MinValue = 0, MaxValue = 65535)]
        [DependentBrowsable(NameProperty = nameof(TypeDiscrete), Value = ModeDiscreteOutput.PWM)]
        public int MinimumImpulsePwm { get => _model.MinImpulsePwm; set => _model.MinImpulsePwm = value; }

        /// <summary>
        /// The default is 50, handled the same way as PeriodPwm.
        /// </summary>
        private bool ShouldSerializeMinimumImpulsePwm() => _model.MinImpulsePwm != 50;

        private void ResetMinimumImpulsePwm() => _model.MinImpulsePwm = 50;
        #endregion

        public PwmAnalogOutputProperties()
        { }

        public PwmAnalogOutputProperties(PwmAnalogOutputModel model, IDynamicElement dynamicElement)
        {
            // Both the model and the element are required, since every property and the mode
            // switch use them.
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _dynamicElement = dynamicElement ?? throw new ArgumentNullException(nameof(dynamicElement));
        }

        protected override void CopyToProperty(BaseElementProperties other)
        {
            if (!(other is PwmAnalogOutputProperties propCopyTo))
            {
                throw new InvalidOperationException();
            }

            propCopyTo.Comment = Comment;
            // Goes through the setter, so the target's element may be asked to change its port
            // type; if it refuses, the target keeps its mode while the PWM values are still
            // copied.
            propCopyTo.TypeDiscrete = TypeDiscrete;
            propCopyTo.PeriodPwm = PeriodPwm;
            propCopyTo.MinimumImpulsePwm = MinimumImpulsePwm;
        }

        public override string Comment { get; set; }

        public override IModelInfo Model => _model;

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            return _model.GetDeviceParameters(parameterFactory);
        }

        public override void OnDeserialized(IDynamicElement parentElement)
        {
            base.OnDeserialized(parentElement);
            _dynamicElement = parentElement;
        }

        /// <summary>
        /// Keeping the event field out of serialization leaves subscribers out of Clone's binary
        /// stream, so a clone starts with none.
        /// </summary>
        [field: NonSerialized]
        public event Action<object, string> DataError;

        public void Publish(string message) => DataError?.Invoke(this, message);

        public bool IsOn(byte[] value)
        {
            // In PWM mode the first four bytes are read as a float, so value needs at least four
            // bytes; the bytes of 0.5f mean on, those of 0f mean off.
            if (TypeDiscrete == ModeDiscreteOutput.PWM)
            {
                return BitConverter.ToSingle(value, 0) > 0;
            }

            // In discrete mode any non-zero byte means on; an empty array means off.
            return value.Any(item => item != 0);
        }

        public string Serialize()
        {
            return JsonSerializer.Serialize(InputOutputTranslator.To(_model));
        }
    }
}
