// Stand-in for the vendor library Owen.General's publisher of input errors (an element's properties to the property grid).
using System;

namespace Owen.General.Interfaces
{
    public interface IDataErrorPublisher
    {
        event Action<object, string> DataError;

        void Publish(string message);
    }
}
