using System;

namespace MasterModbus.Presentation.Adapters
{
    /// <summary>
    /// Представление элемента в списке.
    /// </summary>
    internal sealed class ListItemViewModel
    {
        /// <summary>
        /// Идентификатор представления.
        /// </summary>
        public Guid VariableUniqueId { get; }

        /// <summary>
        /// The flag is writable so that an existing item can be marked or cleared without
        /// recreating it.
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// The identifier is fixed for the life of the item.
        /// </summary>
        public ListItemViewModel(Guid variableuniqueId)
        {
            VariableUniqueId = variableuniqueId;
        }
    }
}
