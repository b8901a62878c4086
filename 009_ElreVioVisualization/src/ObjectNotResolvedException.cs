using System;

namespace ElreVio.Visualization
{
    /// <summary>A value was used before the reference it stands for was resolved.</summary>
    public sealed class ObjectNotResolvedException : InvalidOperationException
    {
    }
}
