using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    /// <summary>
    /// A collection that adds and removes several items with one notification: Add or Remove with the items
    /// (at the index given, by default where they went), or Reset.
    /// </summary>
    public class ObservableRangeCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>, IObservableRangeCollection
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> items) : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add, int startingIndex = int.MaxValue)
        {
            CheckReentrancy();
            var start = Count;
            var added = items.ToList();
            added.ForEach(Items.Add);
            Raise(notificationMode, added, startingIndex == int.MaxValue ? start : startingIndex);
        }

        public void RemoveRange(IEnumerable<T> items, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Remove)
        {
            CheckReentrancy();
            var removed = items.Where(Items.Contains).ToList();
            removed.ForEach(i => Items.Remove(i));
            Raise(notificationMode, removed, -1);
        }

        public void ReplaceRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            Items.Clear();
            items.ToList().ForEach(Items.Add);
            Raise(NotifyCollectionChangedAction.Reset, null, -1);
        }

        void IObservableRangeCollection.AddRange(IEnumerable collection, NotifyCollectionChangedAction notificationMode)
            => AddRange(collection.Cast<T>(), notificationMode);

        void IObservableRangeCollection.RemoveRange(IEnumerable collection, NotifyCollectionChangedAction notificationMode)
            => RemoveRange(collection.Cast<T>().ToList(), notificationMode);

        void IObservableRangeCollection.ReplaceRange(IEnumerable collection) => ReplaceRange(collection.Cast<T>());

        private void Raise(NotifyCollectionChangedAction mode, IList changed, int index)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(mode == NotifyCollectionChangedAction.Reset
                ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset)
                : new NotifyCollectionChangedEventArgs(mode, changed, index));
        }
    }
}
