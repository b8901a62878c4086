/*
 * An immutable IOrderable that holds the order given at construction. Browsable(false) hides Order
 * from property grids.
 */
using System.ComponentModel;

namespace ElreVio.Visualization.Entities
{
    internal sealed class OrderableVisualItem : IOrderable
    {
        private readonly int _order;
        
        public OrderableVisualItem(int order)
        {
            _order = order;
        }

        [Browsable(false)]
        public int Order => _order;
    }
    
}
