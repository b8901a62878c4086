/*
 * Gives each variable Guid a stable integer UID, handed out sequentially from 0x5000_0000. Ids
 * passed to the constructor are numbered in enumeration order. An unknown id asked for later gets
 * the next free number and is remembered, so repeat calls return the same UID. Allocation throws
 * once the counter passes the upper bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.BinaryVisualizationFormat
{
    internal class VariablesUidRepository
    {
        private const int _m0DVisuLowAddr = 0x5000_0000;

        private const int _m0DVisuHiAddr = 1343177280;

        private int _nextUid = _m0DVisuLowAddr;

        private readonly Dictionary<Guid, int> _variablesMap;

        public VariablesUidRepository(IEnumerable<Guid> variablesIds) =>
            _variablesMap = variablesIds.ToDictionary(id => id, _ => GetNextExpId());

        public int GetUidForVariable(Guid variableId)
        {
            if (_variablesMap.ContainsKey(variableId))
                return _variablesMap[variableId];

            var newId = GetNextExpId();
            _variablesMap[variableId] = newId;
            return newId;
        }

        private int GetNextExpId()
        {
            // The bound is inclusive: the upper value itself is still handed out, so the range
            // holds 1,000,001 UIDs before overflow throws.
            if (_nextUid > _m0DVisuHiAddr)
                throw new ArgumentOutOfRangeException(Properties.Resources.AllowedForVisualizationVariablesCountOverflowed);
            return _nextUid++;
        }
    }
}
