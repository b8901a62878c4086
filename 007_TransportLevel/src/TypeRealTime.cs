namespace TransportLevel
{
    /// <summary>
    /// Marks a parameter that holds the device's real-time clock, so that it gets the clock converter.
    /// </summary>
    public sealed class TypeRealTime
    {
    }
}
