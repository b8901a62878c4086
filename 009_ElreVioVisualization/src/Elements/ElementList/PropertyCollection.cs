/*
 * Wraps a private List of BasePropertyElement items behind IList, so every member forwards
 * straight to the inner list and keeps its ordering, its handling of nulls and duplicates, and its
 * exceptions for bad indexes. The collection is marked serializable and always reports itself as
 * writable.
 */
using System.Collections;
using System.Collections.Generic;

namespace ElreVio.Visualization.Elements.ElementList
{
    /// <summary>
    /// Коллекция свойств конкретного элемента
    /// </summary>
    [System.Serializable]
    public sealed class PropertyCollection : IList<BasePropertyElement>
    {
        /// <summary>
        /// Backing store that every member reads or writes; a constructor creates it once and it is
        /// never replaced.
        /// </summary>
        private readonly List<BasePropertyElement> _innerList;

        public PropertyCollection() { _innerList = new List<BasePropertyElement>(); }

        /// <summary>
        /// Copies the given sequence into a new inner list, so later changes to the source do not
        /// reach this collection; a null source throws from the List constructor.
        /// </summary>
        public PropertyCollection(IEnumerable<BasePropertyElement> collection) { _innerList = new List<BasePropertyElement>(collection); }

        #region IList<BasePropertyElement> Members

        public IEnumerator<BasePropertyElement> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(BasePropertyElement item)
        {
            _innerList.Add(item);
        }

        public void Clear()
        {
            _innerList.Clear();
        }

        public bool Contains(BasePropertyElement item)
        {
            return _innerList.Contains(item);
        }

        public void CopyTo(BasePropertyElement[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        public bool Remove(BasePropertyElement item)
        {
            return _innerList.Remove(item);
        }

        public int Count => _innerList.Count;

        public bool IsReadOnly => false;

        public int IndexOf(BasePropertyElement item)
        {
            return _innerList.IndexOf(item);
        }

        public void Insert(int index, BasePropertyElement item)
        {
            _innerList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _innerList.RemoveAt(index);
        }

        public BasePropertyElement this[int index]
        {
            get { return _innerList[index]; }
            set { _innerList[index] = value; }
        }
        #endregion
    }
}
