/*
 * Calculates RAM usage for a visualization root as a signed 32-bit value.
 */
using System;

using ElreVio.GraphicInterfaces;

namespace ElreVio.BinaryVisualizationFormat.ResourceCalculators
{
    interface IDisplayResourceCalculator
    {
        Int32 CalculateRamUsage(IVisualizationRoot root);
    }
}
