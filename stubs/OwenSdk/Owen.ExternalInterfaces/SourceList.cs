// Stand-in for the IDE SDK's list that a grid or a combo box binds to: a BindingList (it tells its binders of
// every change) that can also take a range of items, and show the items of its source that the last filter
// keeps, resetting its bindings when that set changes. A change of an item as a whole (an empty property
// name) is told as a change of that item, not as a new list, so a grid keeps its rows.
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

        private object _changedItem;

        protected override void InsertItem(int index, T item)
        {
            if (item is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += OnItemPropertyChanged;
            }
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (this[index] is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged -= OnItemPropertyChanged;
            }
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var notifying in this.OfType<INotifyPropertyChanged>())
            {
                notifying.PropertyChanged -= OnItemPropertyChanged;
            }
            base.ClearItems();
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            var changedItem = _changedItem;
            _changedItem = null;
            if (e.ListChangedType == ListChangedType.Reset && changedItem is T item)
            {
                e = new ListChangedEventArgs(ListChangedType.ItemChanged, IndexOf(item));
            }
            base.OnListChanged(e);
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (RaiseListChangedEvents)
            {
                _changedItem = sender;
            }
        }
    }
}
