namespace ElreVio.InputOutputModule.Models
{
    /// <summary>
    /// Снимок модели дискретного входа ЩУ.
    /// </summary>
    public sealed class DiscreteInputModelSnapshot
    {
        /// <summary>
        /// Значение постоянной времени фильтра.
        /// </summary>
        public int Filter
        {
            get;
        }

        /// <summary>
        /// Комментарий пользователя.
        /// </summary>
        public string Comment
        {
            get;
        }

        /// <summary>
        /// Индекс записи конфигурации дискретного входа ЩУ.
        /// </summary>
        public int ParameterIndex
        {
            get;
        }

        /// <summary>
        /// Флаг, указывающий на наличие параметра фильтра во входа ЩУ.
        /// </summary>
        public bool IsFilter
        {
            get;
        }

        internal DiscreteInputModelSnapshot(int filter, string comment, int parameterIndex, bool isFilter)
        {
            this.Filter = filter;
            this.Comment = comment;
            this.ParameterIndex = parameterIndex;
            this.IsFilter = isFilter;
        }
    }
}
