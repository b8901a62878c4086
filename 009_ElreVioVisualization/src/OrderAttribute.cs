using System;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Атрибут для указания порядка свойства.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    internal sealed class OrderAttribute: Attribute
    {
        /// <summary>
        /// Properties are listed in the order given by this number; AllowMultiple lets one property
        /// carry several orders.
        /// </summary>
        private readonly int _order;
        
        public int Order
        {
            get { return this._order; }
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="order">Порядок вывода свойства</param>
        public OrderAttribute(int order)
        {
            // The value is stored as given, with no range check; negative numbers and duplicates
            // are accepted.
            this._order = order;
        }
    }

}
