// Stand-in for the IDE SDK's list that a grid or a combo box binds to: a BindingList (it tells its binders of
// every change) that can also take a range of items, and show the items of its source that the last filter
// keeps, resetting its bindings when that set changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Owen.ExternalInterfaces
{
    public class SourceList<T> : BindingList<T>
    {
        private readonly List<T> _source;

        public SourceList() : this(Enumerable.Empty<T>())
        {
        }

        public SourceList(IEnumerable<T> source)
        {
            _source = source.ToList();
            _source.ForEach(Add);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                _source.Add(item);
                Add(item);
            }
        }

        public void Filter(Predicate<T> predicate)
        {
            var shown = _source.Where(item => predicate(item)).ToList();
            if (shown.SequenceEqual(this))
            {
                return;
            }
            RaiseListChangedEvents = false;
            ClearItems();
            shown.ForEach(Add);
            RaiseListChangedEvents = true;
            ResetBindings();
        }
    }
}
