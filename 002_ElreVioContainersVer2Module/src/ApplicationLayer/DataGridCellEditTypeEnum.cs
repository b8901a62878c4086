using System;

namespace ElreVio.ContainersVer2Module.ApplicationLayer
{
    /// <summary>
    /// Enum для типов редактируемых ячеек в dataGridView.
    /// </summary>
    public enum DataGridCellEditTypeEnum
    {
        /// <summary>
        /// Текст
        /// </summary>
        Text = 0,

        /// <summary>
        /// Список
        /// </summary>
        ValueList = 1,

        /// <summary>
        /// Дата
        /// </summary>
        DateTime = 2,
    }
}
