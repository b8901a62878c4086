/*
 * Supplies one 16-bit id for each GetNextId call.
 */
using System;

namespace ElreVio.BinaryVisualizationFormat.Interfaces
{
    public interface IIdGenerator
    {
        UInt16 GetNextId();
    }
}
