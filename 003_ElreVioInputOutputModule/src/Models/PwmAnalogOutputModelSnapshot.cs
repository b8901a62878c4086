namespace ElreVio.InputOutputModule.Models
{
    using ElreVio.InputOutputModule.ElementProperties;

    /// <summary>
    /// Снимок модели ШИМ аналогового выхода ЩУ.
    /// </summary>
    public sealed class PwmAnalogOutputModelSnapshot
    {
        /// <summary>
        /// Индекс записи конфигурации аналогового выхода ЩУ.
        /// </summary>
        public int ParameterIndex
        {
            get;
        }

        /// <summary>
        /// Режим работы аналогового выхода.
        /// </summary>
        public ModeDiscreteOutput OutputMode
        {
            get;
        }

        /// <summary>
        /// Период ШИМ.
        /// </summary>
        public int PwmPeriod
        {
            get;
        }

        /// <summary>
        /// Наименьшая длительность импульса ШИМ.
        /// </summary>
        public int PwmMinImpulse
        {
            get;
        }

        /// <summary>
        /// Values are stored unchecked, so a snapshot may hold values that Convert.ToUInt16 rejects
        /// when parameters are built.
        /// </summary>
        public PwmAnalogOutputModelSnapshot(
            int parameterIndex,
            ModeDiscreteOutput outputMode,
            int pwmPeriod,
            int pwmMinImpulse)
        {
            this.ParameterIndex = parameterIndex;
            this.OutputMode = outputMode;
            this.PwmPeriod = pwmPeriod;
            this.PwmMinImpulse = pwmMinImpulse;
        }
    }
}
