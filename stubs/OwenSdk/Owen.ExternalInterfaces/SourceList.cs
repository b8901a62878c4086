// Stand-in for the IDE SDK's list that a grid or a combo box binds to: a BindingList (it tells its binders of
// every change) that can also take a range of items.
using System.Collections.Generic;
using System.ComponentModel;

namespace Owen.ExternalInterfaces
{
    public class SourceList<T> : BindingList<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>Raised before an item is removed (a handler may cancel it).</summary>
        public event System.EventHandler<Owen.General.ActionEventArgs<ListChangedEventArgs>> ListChanging;

        /// <summary>The items as they are (before the change being told).</summary>
        public IList<T> GetOriginalItems() => Items;

        protected override void RemoveItem(int index)
        {
            var changing = new Owen.General.ActionEventArgs<ListChangedEventArgs>(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
            ListChanging?.Invoke(this, changing);
            if (!changing.Canceled)
            {
                base.RemoveItem(index);
            }
        }
    }
}
