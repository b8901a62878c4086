namespace ElreVio.Visualization.Interfaces
{
    /// <summary> Интерфейс работы единиц измерения </summary>
    internal interface IUnitMeasurement
    {
        /// <summary> Ширина в единицах дисплея </summary>
        int WidthDisplayUnits { get; }

        /// <summary> Высота в единицах дисплея </summary>
        int HeightDisplayUnits { get; }
    }
}
