// Stand-in for Nevron's protection of an element: the edits it allows.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NAbilities
    {
        public NAbilities(AbilitiesMask mask)
        {
            Mask = mask;
        }

        public AbilitiesMask Mask { get; }

        /// <summary>Whether the mask forbids the ability (Nevron's protection bits).</summary>
        public bool Protects(AbilitiesMask ability) => (Mask & ability) != 0;
    }
}
