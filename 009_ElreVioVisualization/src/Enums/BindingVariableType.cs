using System;

namespace ElreVio.Visualization.Enums
{
    /// <summary> Тип переменной </summary>
    public enum BindingVariableType : Byte
    {
        /// <summary> Целый </summary>
        [MyDescription("String74")]
        Integer,
        /// <summary> Вешественный </summary>
        [MyDescription("String75")]
        Float
    }
}
