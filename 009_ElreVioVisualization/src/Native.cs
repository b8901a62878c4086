using System.Runtime.InteropServices;

namespace ElreVio.Visualization
{
    /// <summary>The device library's size of a symbol visualization in the device's memory.</summary>
    internal static class Native
    {
        [DllImport("VisualizationSize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetVisualizationSize(byte[] visualizationData, int visualizationLength, byte[] constantData, int constantLength);
    }
}
