/*
 * Extends the non-generic list interfaces with bulk add, remove and replace, plus a
 * collection-changed event.
 */
using System.Collections.Specialized;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public interface IObservableRangeCollection:System.Collections.IList,System.Collections.ICollection,System.Collections.IEnumerable
    {
        /// <summary>
        /// The caller chooses the notification action for each bulk change. Adding defaults to Add,
        /// while removing defaults to Reset.
        /// </summary>
        void AddRange(System.Collections.IEnumerable collection, NotifyCollectionChangedAction notificationMode= NotifyCollectionChangedAction.Add);
        void RemoveRange(System.Collections.IEnumerable collection, NotifyCollectionChangedAction notificationMode= NotifyCollectionChangedAction.Reset);
        void ReplaceRange(System.Collections.IEnumerable collection);
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
