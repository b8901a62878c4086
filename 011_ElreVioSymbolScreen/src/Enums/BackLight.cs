using Owen.ExternalInterfaces;

namespace ElreVio.SymbolScreen.Enums
{
    /// <summary>
    /// Back light enumeration.
    /// </summary>
    public enum BackLight
    {
        /// <summary>
        /// Turn off backlight.
        /// </summary>
        [MultilingualDescription("BacklightTurnOff")]
        TurnOff,
        /// <summary>
        /// Backlight is active in 10 seconds.
        /// </summary>
        [MultilingualDescription("Backlight10Sec")]
        Active10Sec,
        /// <summary>
        /// Backlight is active in 30 seconds.
        /// </summary>
        [MultilingualDescription("Backlight30Sec")]
        Active30Sec,
        /// <summary>
        /// Backlight is active in 1 minute.
        /// </summary>
        [MultilingualDescription("Backlight1Min")]
        Active1Min,
        /// <summary>
        /// Backlight is active in 10 minutes.
        /// </summary>
        [MultilingualDescription("Backlight10Min")]
        Active10Min,
        /// <summary>
        /// Backlight is always on.
        /// </summary>
        [MultilingualDescription("BacklightAlwaysOn")]
        AlwaysOn
    }
}
