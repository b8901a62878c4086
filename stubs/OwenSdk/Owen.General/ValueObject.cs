// Stand-in for the vendor library Owen.General: a value object compared by its equality attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Owen.General
{
    [Serializable]
    public abstract class ValueObject<T> where T : ValueObject<T>
    {
        protected abstract IEnumerable<object> GetEqualityAttributes();

        public override bool Equals(object obj)
        {
            return obj is T other && GetType() == other.GetType()
                && GetEqualityAttributes().SequenceEqual(other.GetEqualityAttributes());
        }

        public override int GetHashCode()
        {
            return GetEqualityAttributes().Aggregate(17, (hash, item) => hash * 31 + (item?.GetHashCode() ?? 0));
        }
    }
}
