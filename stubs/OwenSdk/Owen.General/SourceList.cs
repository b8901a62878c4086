// Stand-in for the vendor library Owen.General: a list that a grid or a combo box binds to (a BindingList
// that tells its binders of every change), which can also take a range of items.
using System.Collections.Generic;
using System.ComponentModel;

namespace Owen.General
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
    }
}
