using System.Collections.Generic;
using Nevron.Diagram;

namespace ElreVio.Visualization
{
   /// <summary>
   /// A link in a chain of element behaviors. Mouse handlers forward to NextBehavior unless an
   /// override stops them.
   /// </summary>
   internal abstract class BaseElementDecorator
   {
      #region Fields

      private BaseElementDecorator next;
      /// <summary>
      /// The most recently created enumerator. It is not serialized, so it is
      /// rebuilt after load.
      /// </summary>
      [System.NonSerialized]
      private BehaviorIterator iterator;

      #endregion Fields

      #region Properties

      internal BaseElementDecorator NextBehavior
      {
         get
         {
            return next;
         }
         set
         {
            next = value;
         }
      }

      #endregion // Properties

      #region Methods

      /// <summary>
      /// Remove current and all subsequent behaviors with specified type.
      /// </summary>
      /// <typeparam name="T">Subclass of <see cref="BaseElementDecorator"/></typeparam>
      internal void RemoveBehavior<T>()
         where T : BaseElementDecorator
      {
         // Unlinks matching behaviors by pointing the preceding link past them. The starting link
         // has no predecessor in the chain.
         IEnumerator<BaseElementDecorator> enumerator = this.GetEnumerator();
         BaseElementDecorator currentBehavior = enumerator.Current;
         while (true)
         {
            if (!enumerator.MoveNext())
            {
               break;
            }
            BaseElementDecorator nextBehavior = enumerator.Current;
            if (nextBehavior.GetType() == typeof(T) && currentBehavior != null)
            {
               currentBehavior.next = nextBehavior.next;
            }
            else
            {
               currentBehavior = nextBehavior;
            }
         }
      }

      /// <summary>
      /// The match is on the exact type; subclasses of T do not count.
      /// </summary>
      internal bool Exist<T>()
      {
         IEnumerator<BaseElementDecorator> enumerator = this.GetEnumerator();
         while (enumerator.MoveNext())
         {
            if (enumerator.Current.GetType() == typeof(T))
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Return an enumerator for iterating through all behavior starting from the current one.
      /// </summary>
      internal IEnumerator<BaseElementDecorator> GetEnumerator()
      {
         // Returns a new enumerator on every call so each walk starts from the current link.
         return iterator = new BehaviorIterator(this);
      }

      /// <summary>
      /// Specifies operations when a mouse button is pressed by the user on the element.
      /// </summary>
      /// <param name="args">Provides mouse event data.</param>
      internal virtual void MouseDownHandling(NMouseEventArgs args)
      {
         // Passes the event along the chain, so every link gets a turn unless an override stops
         // it.
         if (next != null)
         {
            next.MouseDownHandling(args);
         }
      }

      /// <summary>
      /// Specifies operations when a mouse button is released by the user on the element.
      /// </summary>
      /// <param name="args">Provides mouse event data.</param>
      internal virtual void MouseUpHandling(NMouseEventArgs args)
      {
         if (next != null)
         {
            next.MouseUpHandling(args);
         }
      }
      #endregion // Methods
   }
}
