// Stand-in for the vendor library's list that tells of its changes.
using System;
using System.Collections.ObjectModel;

namespace Owen.General
{
    [Serializable]
    public class ListEx<T> : ObservableCollection<T>
    {
    }
}
