namespace ElreVio.LibraryGraphDisplay.Compilation
{
    /// <summary>
    /// The device memory a visualization takes room in: the system memory (a slot display) or the external one.
    /// </summary>
    internal enum MemoryType
    {
        System,
        External,
    }

    internal sealed class RamUsage
    {
        public RamUsage(int size, MemoryType type)
        {
            Size = size;
            Type = type;
        }

        public int Size { get; }

        public MemoryType Type { get; }
    }
}
