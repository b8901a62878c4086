/*
 * A jump target: a network number plus a byte offset inside that network.
 */
namespace ElreVio.STLanguage.Backend;

internal struct OpLabelData
{
    public OpLabelData(ushort networkNumber, ushort opOffset)
    {
        NetworkNumber = networkNumber;
        OpOffset = opOffset;
    }

    public ushort NetworkNumber { get; }

    public ushort OpOffset { get; }

    /// <summary>
    /// Network 2 at offset 6 packs to 0x00060002.
    /// </summary>
    public uint ToArgument => NetworkNumber | ((uint) OpOffset << 16);
}
