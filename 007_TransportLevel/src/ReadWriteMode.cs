/*
 * Two-valued mode, Write or Read; default(ReadWriteMode) is Write.
 */
namespace TransportLevel
{
    public enum ReadWriteMode
    {
        Write, Read
    }
}
