using System.Collections;
using System.Collections.Generic;

namespace ElreVio.Visualization.Presenters
{
    /// <summary>
    /// Represents editor controller for the property list in screen property view.
    /// </summary>
    public interface IPropertyListEditorController
    {
        /// <summary>
        /// Contains all the data, provided by user.
        /// </summary>
        IList DataCollection { get; }

        /// <summary>
        /// Represents empty list value.
        /// </summary>
        object NullDataValue { get; }

        /// <summary>
        /// Create a new item, insert into the DataCollection and bind to the view.
        /// </summary>
        void AddNewItem();

        /// <summary>
        /// Tells whether the named property of a bound row is a basic one.
        /// </summary>
        bool IsPropertyBasic(object dataBound, string propertyName);

        /// <summary>
        /// Inserts a row of data at the given index.
        /// </summary>
        void InsertRow(int index, object rowData);

        /// <summary>
        /// Returns column collection.
        /// </summary>
        /// <returns>Array of property descripions as object type.</returns>
        IEnumerable<object> GetColumns();
    }
}
