/*
 * Tidies a list of multiline property values. Empty entries before the last position are removed.
 * When the last entry is not empty, or the list has no entries, the supplied callback is asked to
 * add an empty one. Emptiness is tested on the getValue projection if one is given, or on the item
 * itself. Any removal or addition raises ItemChanged once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Поведения мультистрочных свойств.
    /// </summary>
    /// <typeparam name="T">Тип свойства.</typeparam>
    [Serializable]
    internal sealed class MultilinePropertyBehavior<T>
    {
        #region Fields
        private readonly IList<T> _values;
        /// <summary>
        /// Required callback that appends a new empty entry to the list it receives.
        /// </summary>
        private readonly Action<IList<T>> _addingEmptyElement;
        /// <summary>
        /// Optional projection to the value compared with ScreenDevice.Empty; when it is null, the
        /// item itself is compared.
        /// </summary>
        private readonly Func<T, object> _getValue;
        #endregion

        #region Constructors
        public MultilinePropertyBehavior(IList<T> values, Action<IList<T>> addingEmptyElement, Func<T, object> getValue = null)
        {
            if (addingEmptyElement == null)
            {
                throw new ArgumentNullException("addingEmptyElement");
            }
            _values = values;
            _addingEmptyElement = addingEmptyElement;
            _getValue = getValue;
        }
        #endregion

        #region Apply optimization
        /// <summary>
        /// Применение оптимизации.
        /// </summary>
        public void Optimize()
        {
            int i = 0;
            int listCount = _values.Count;
            bool hasEmptyElement = false;
            bool itemChanged = false;

            // The loop runs over a copy because items are removed from _values inside it.
            foreach (T item in _values.ToArray())
            {
                i++;
                object value = _getValue != null ? _getValue(item) : item;
                if (value == ScreenDevice.Empty)
                {
                    // i counts from 1, and listCount is the count before any removal, so only the
                    // final position is exempt. For example, [a, Empty, b, Empty] loses the first
                    // Empty and keeps the trailing one, giving [a, b, Empty].
                    if (i < listCount)
                    {
                        if (_values.Remove(item))
                        {
                            itemChanged = true;
                        }
                    }
                    else
                    {
                        hasEmptyElement = true;
                    }
                }
            }

            // This branch also runs for an empty list, because the loop never sets
            // hasEmptyElement.
            if (!hasEmptyElement)
            {
                _addingEmptyElement(_values);
                itemChanged = true;
            }

            if (itemChanged)
            {
                FireItemChanged();
            }
        }
        #endregion

        public event Action<object, EventArgs> ItemChanged;

        private void FireItemChanged()
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave it null.
            var handlerCopy = this.ItemChanged;
            if (null != handlerCopy)
            {
                handlerCopy(this, EventArgs.Empty);
            }
        }
    }
}
