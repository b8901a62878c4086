/*
 * Hands out ushort ids one at a time by pre-incrementing a counter, so the first id is idStart + 1
 * and the last is idEnd. The defaults give 1 through 65535, after which GetNextId throws.
 */
using System;
using ElreVio.BinaryVisualizationFormat.Interfaces;

namespace ElreVio.BinaryVisualizationFormat
{
    /// <summary>
    /// Provides sequential ID generation within a specified range
    /// </summary>
    public class IdGenerator : IIdGenerator
    {
        public IdGenerator(ushort idStart = 0, ushort idEnd = ushort.MaxValue)
        {
            _current = idStart;
            _idMax = idEnd;
        }

        public ushort GetNextId()
        {
            if (_current == _idMax)
                throw new ArgumentOutOfRangeException();

            return ++_current;
        }

        private ushort _current;
        private readonly ushort _idMax;
    }
}
