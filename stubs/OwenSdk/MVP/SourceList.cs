// Stand-in for the vendor library MVP: a list that tells its bound views of added, removed and changed
// items. A change of an item as a whole (an empty property name) is told as a change of that item, not
// as a new list, so a grid keeps its rows.
using System.ComponentModel;

namespace MVP
{
    public class SourceList<T> : BindingList<T>
    {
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
            _changedItem = sender;
        }
    }
}
