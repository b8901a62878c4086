/*
 * Models an analogue output driven by PWM, holding an output mode, a period that defaults to 1000
 * and a minimum impulse that defaults to 50. It copies these into a snapshot and yields three
 * device parameters in a fixed order: mode, period, then minimum impulse. Each parameter is
 * created with the same configuration index.
 */
namespace ElreVio.InputOutputModule.Models
{
    using System;
    using System.Collections.Generic;

    using ElreVio.InputOutputModule.ElementProperties;
    using ElreVio.InputOutputModule.Properties;

    using Owen.ExternalInterfaces;
    using Owen.ExternalInterfaces.Interfaces;

    /// <inheritdoc />
    [Serializable]
    internal sealed class PwmAnalogOutputModel : IModelInfo
    {
        /// <summary>
        /// The index is fixed at construction and passed to each parameter this model creates.
        /// </summary>
        private readonly int _parameterIndex;

        private ModeDiscreteOutput _typeDiscrete;

        public ModeDiscreteOutput DiscreteMode
        {
            get => this._typeDiscrete;

            set => this._typeDiscrete = value;
        }

        public int PeriodPwm
        {
            get => this._periodPwm;

            set => this._periodPwm = value;
        }

        public int MinImpulsePwm
        {
            get => this._minImpulsePwm;

            set => this._minImpulsePwm = value;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so every new model starts with these
        /// defaults.
        /// </summary>
        private int _periodPwm = 1000;

        private int _minImpulsePwm = 50;

        /// <summary>
        /// Создает экземпляр класса <see cref="PwmAnalogOutputModel"/>.
        /// </summary>
        /// <param name="parameterIndex">Индекс записи конфигурации аналогового выхода ЩУ.</param>
        public PwmAnalogOutputModel(int parameterIndex)
        {
            this._parameterIndex = parameterIndex;
        }

        public PwmAnalogOutputModelSnapshot CreateSnapshot()
        {
            return new PwmAnalogOutputModelSnapshot(
                this._parameterIndex,
                this._typeDiscrete,
                this._periodPwm,
                this._minImpulsePwm);
        }

        /// <inheritdoc />
        public bool IsModified
        {
            // None of the property setters in this class sets this flag.
            get;
            set;
        }

        /// <inheritdoc />
        public IModelInfo ParentModelInfo => null;

        /// <inheritdoc />
        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            //// Группу каналов здесь не создаём.
            return null;
        }

        /// <inheritdoc />
        public IList<IModelInfo> GetModelChildren()
        {
            //// Дочерние вкладки у нас нет.
            return new IModelInfo[] { };
        }

        /// <inheritdoc />
        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            var parameter = parameterFactory.Create("out.m", typeof(ModeDiscreteOutput), this._parameterIndex, Resources.OutputMode);
            // The "D" format writes the mode as its numeric value rather than its name.
            parameter.Value = Enum.Format(typeof(ModeDiscreteOutput), this._typeDiscrete, "D");
            yield return parameter;

            parameter = parameterFactory.Create("tHP", typeof(UInt16), this._parameterIndex, Resources.PWMTitle);
            // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535, for example
            // 70000. This happens only when enumeration reaches this parameter, after the mode
            // parameter has already been yielded.
            parameter.Value = Convert.ToUInt16(this._periodPwm).ToString();
            yield return parameter;

            parameter = parameterFactory.Create("t.L", typeof(UInt16), this._parameterIndex, Resources.PWMMinImpulse);
            parameter.Value = Convert.ToUInt16(this._minImpulsePwm).ToString();
            yield return parameter;
        }

    }
}
