/*
 * Loads every stored Loop and stores one Loop at a time.
 */
using System.Collections.Generic;
using ElreVio.Visualization.Entities;

namespace ElreVio.Visualization.ApplicationLayer
{
    public interface ILoopRepository
    {
        IEnumerable<Loop> LoadAllLoops();

        void Store(Loop loop);
    }
}
