/*
 * Enumerates a singly linked chain of decorators. It starts at the decorator passed to the
 * constructor and follows each NextBehavior link until the link is null. A null current marks the
 * position before the start, which both construction and Reset produce; Dispose does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Итератор по поведениям.
    /// </summary>
    internal sealed class BehaviorIterator: IEnumerator<BaseElementDecorator>
    {
        #region Constructor
        internal BehaviorIterator(BaseElementDecorator first)
        {
            this.first = first;
        }
        #endregion

        #region IEnumerator<BaseElementDecorator> members
        public BaseElementDecorator Current
        {
            get
            {
                return this.current;
            }
        }
        #endregion

        #region IDisposable members
        public void Dispose()
        {

        }
        #endregion

        #region IEnumerator members
        object IEnumerator.Current
        {
            get
            {
                return this.current;
            }
        }

        public bool MoveNext()
        {
            // The first call after construction or Reset moves to the first decorator and returns
            // true.
            if (current == null)
            {
                current = first;
                return true;
            }

            // Once the last decorator is current, every further call returns false and Current
            // stays on that last decorator.
            if (current.NextBehavior == null)
            {
                return false;
            }

            current = current.NextBehavior;
            return true;
        }

        public void Reset()
        {
            // Clearing current makes the next MoveNext start again from the first decorator.
            current = null;
        }
        #endregion

        #region Data members
        private BaseElementDecorator current;
        private BaseElementDecorator first;
        #endregion
    }
}
