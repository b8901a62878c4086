// Stand-in for the vendor library MVP's bindable list: it shows the items of its source that the last filter keeps,
// and resets its bindings when that set changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MVP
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
