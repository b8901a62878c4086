/*
 * Helpers for tree descriptions, binding lists, deserialization and reflection. The binding-list
 * helpers change the list in batches and put its event setting back as it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using ElreVio.Visualization.Domain;

namespace ElreVio.Visualization
{
   internal static class ExtensionMethods
   {
      #region Methods

      /// <summary>
      /// A lazy depth-first, pre-order walk. Each node is yielded before its descendants, and a
      /// null entry is skipped together with everything beneath it.
      /// </summary>
      public static IEnumerable<ITreeNodeDescription> GetAllTreeNodeDescriptions(this IEnumerable<ITreeNodeDescription> descriptions)
      {
         foreach (ITreeNodeDescription child in descriptions)
         {
            if (child == null)
            {
               continue;
            }
            yield return child;

            foreach (ITreeNodeDescription current in GetAllTreeNodeDescriptions(child.Children))
            {
               yield return current;
            }
         }
      }

      public static int RemoveAll<T>(this BindingList<T> bindingList, Func<T, bool> predicate)
      {
         var list = bindingList.ToList();
         var removedIndexes = new List<int>();
         for (int i = 0; i < list.Count; ++i)
         {
            // FindIndex moves i to the next match, and the loop's ++i then restarts the search
            // just past it. Each match is recorded once, in ascending order.
            i = list.FindIndex(i, item => predicate(item));
            if (i < 0)
            {
               break;
            }
            removedIndexes.Add(i);
         }

         // Removing from the highest index down keeps the lower recorded indexes valid. For [a, b,
         // a] with a match on a, index 2 is removed first, then 0.
         foreach (int indexToDelete in removedIndexes.AsEnumerable().Reverse())
         {
            bindingList.RemoveAt(indexToDelete);
         }

         return removedIndexes.Count;
      }

      public static TValue TryGetValue<TValue>(this SerializationInfo info, string propertyName, TValue defaultValue)
      {
         try
         {
            // Only a SerializationException, for example for a name that is not in the stream,
            // returns the default. Other failures, such as a failed cast, propagate.
            return (TValue)info.GetValue(propertyName, typeof(TValue));
         }
         catch (SerializationException)
         {
            return defaultValue;
         }
      }

      public static RuntimeFieldHandle GetFieldHandle(this Type type, string fieldName)
      {
         System.Reflection.FieldInfo field = type.GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
         if (field == null)
         {
            throw new InvalidOperationException();
         }

         return field.FieldHandle;
      }

      /// <summary>Adds the item; silent: the list tells no one (its binders are rebuilt after).</summary>
      public static void Add<T>(this BindingList<T> bindingList, T item, bool silent)
      {
         AddRange(bindingList, new[] { item }, silent);
      }

      public static void AddRange<T>(this BindingList<T> bindingList, IEnumerable<T> items, bool silent = false)
      {
         var raise = bindingList.RaiseListChangedEvents;
         // In silent mode, events stay off for the whole batch, and they stay off if they were off
         // already. The finally block restores the caller's setting even when an Add throws.
         bindingList.RaiseListChangedEvents = raise && !silent;
         try
         {
            foreach (var item in items.ToList())
            {
               bindingList.Add(item);
            }
         }
         finally
         {
            bindingList.RaiseListChangedEvents = raise;
         }
      }

      #endregion // Methods
   }
}
