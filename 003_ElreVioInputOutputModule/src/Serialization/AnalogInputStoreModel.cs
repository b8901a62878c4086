/*
 * Flat store form of an analog input's settings with init-only properties. From builds it from a
 * model snapshot, copying each of the ten values one-for-one, including the parameter index, so
 * the stored record matches what AnalogInputModel.CreateSnapshot produced.
 */
using ElreVio.InputOutputModule.Enums;
using ElreVio.InputOutputModule.Models;

namespace ElreVio.InputOutputModule.Serialization
{
    public class AnalogInputStoreModel
    {
        public int ParameterIndex { get; init; }
        public float Filter { get; init; }
        public float Level0 { get; init; }
        public float Level1 { get; init; }
        public TypeInputEnum WorkMode { get; init; }
        public TypeSensorEnum SensorType { get; init; }
        public float LowLimit { get; init; }
        public float HighLimit { get; init; }
        public int DotValue { get; init; }
        public string Comment { get; init; }

        /// <summary>
        /// No conversion or validation happens here; limits and levels are stored exactly as the
        /// snapshot holds them.
        /// </summary>
        internal static AnalogInputStoreModel From(AnalogInputModelSnapshot snapshot)
        {
            return new AnalogInputStoreModel
            {
                ParameterIndex = snapshot.ParameterIndex,
                Filter = snapshot.Filter,
                Level0 = snapshot.Level0,
                Level1 = snapshot.Level1,
                WorkMode = snapshot.WorkMode,
                SensorType = snapshot.SensorType,
                LowLimit = snapshot.LowLimit,
                HighLimit = snapshot.HighLimit,
                DotValue = snapshot.DotValue,
                Comment = snapshot.Comment
            };
        }
    }
}
