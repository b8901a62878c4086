// Stand-in for Nevron's filter of nodes by type.
using System;

namespace Nevron.Filters
{
    public class NInstanceOfTypeFilter
    {
        private readonly Type _type;

        public NInstanceOfTypeFilter(Type type)
        {
            _type = type;
        }

        public bool Filter(object node) => _type.IsInstanceOfType(node);
    }
}
