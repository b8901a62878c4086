namespace ElreVio.InputOutputModule.Models
{
    using ElreVio.InputOutputModule.Enums;

    /// <summary>
    /// Снимок модели аналогового входа ЩУ.
    /// </summary>
    public sealed class AnalogInputModelSnapshot
    {
        /// <summary>
        /// Индекс записи конфигурации аналогового входа ЩУ.
        /// </summary>
        public int ParameterIndex
        {
            get;
        }

        /// <summary>
        /// Постоянная времени фильтра.
        /// </summary>
        public float Filter
        {
            get;
        }

        /// <summary>
        /// Уровень ложного срабатывания.
        /// </summary>
        public float Level0
        {
            get;
        }

        /// <summary>
        /// Уровень срабатывания.
        /// </summary>
        public float Level1
        {
            get;
        }

        /// <summary>
        /// Режим работы аналогового входа.
        /// </summary>
        public TypeInputEnum WorkMode
        {
            get;
        }

        /// <summary>
        /// Тип сенсора.
        /// </summary>
        public TypeSensorEnum SensorType
        {
            get;
        }

        /// <summary>
        /// Нижний предел вычисляемой величины.
        /// </summary>
        public float LowLimit
        {
            get;
        }

        /// <summary>
        /// Верхний предел вычисляемой величины.
        /// </summary>
        public float HighLimit
        {
            get;
        }

        /// <summary>
        /// Положение запятой для вычисляемой величины.
        /// </summary>
        public int DotValue
        {
            get;
        }

        /// <summary>
        /// Комментарий.
        /// </summary>
        public string Comment
        {
            get;
        }

        /// <summary>
        /// Создает снимок модели аналогового входа ЩУ.
        /// </summary>
        /// <param name="parameterIndex">Индекс записи конфигурации аналогового входа ЩУ.</param>
        /// <param name="filter">Постоянная времени фильтра.</param>
        /// <param name="level0">Уровень ложного срабатывания.</param>
        /// <param name="level1">Уровень срабатывания.</param>
        /// <param name="workMode">Режим работы аналогового входа.</param>
        /// <param name="sensorType">Тип сенсора.</param>
        /// <param name="lowLimit">Нижний предел вычисляемой величины.</param>
        /// <param name="highLimit">Верхний предел вычисляемой величины.</param>
        /// <param name="dotValue">Положение запятой для вычисляемой величины.</param>
        /// <param name="comment">Комментарий.</param>
        public AnalogInputModelSnapshot(
            int parameterIndex,
            float filter,
            float level0,
            float level1,
            TypeInputEnum workMode,
            TypeSensorEnum sensorType,
            float lowLimit,
            float highLimit,
            int dotValue,
            string comment)
        {
            // The snapshot only copies values and checks none of them, so ranges such as Filter,
            // the Level0/Level1 gap or DotValue are whatever the model held when the snapshot was
            // taken.
            this.ParameterIndex = parameterIndex;
            this.Filter = filter;
            this.Level0 = level0;
            this.Level1 = level1;
            this.WorkMode = workMode;
            this.SensorType = sensorType;
            this.LowLimit = lowLimit;
            this.HighLimit = highLimit;
            this.DotValue = dotValue;
            // Comment is stored as given and may be null.
            this.Comment = comment;
        }
    }
}
