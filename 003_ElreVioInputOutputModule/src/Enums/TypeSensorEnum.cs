using ElreVio.InputOutputModule.Properties;
using Owen.ProgrammableRelay.Attributes;

namespace ElreVio.InputOutputModule.Enums
{
    public enum TypeSensorEnum
    {
        [MyDescription(nameof(Resources.String5))]
        [DeviceBrowsable(DevValue = "PR100EA1", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100EA2", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100EA3", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100EA4", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100FA1", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100FA2", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100FA3", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100FA4", IsNegative = true)]
        Resistance,
        [MyDescription(nameof(Resources.String6))]
        Current = 11,
        [MyDescription(nameof(Resources.String7))]
        Voltage = 14,
        /// <summary>
        /// A sensor whose limits do not apply: the analog view disables the limit boxes and the
        /// decimal point for it.
        /// </summary>
        Four
    }
}
