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
    }
}
