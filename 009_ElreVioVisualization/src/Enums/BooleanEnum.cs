using System;

namespace ElreVio.Visualization.Enums
{
    /// <summary> Перечисление "Да/Нет" </summary>
    internal enum BooleanEnum : Byte
    {
        /// <summary> Нет </summary>
        [MyDescription("String76")]
        No,
        /// <summary> Да </summary>
        [MyDescription("String77")]
        Yes
    }
}
