// Stand-in for the IDE SDK's error of a host that lacks an interface a module needs.
using System;

namespace Owen.ExternalInterfaces
{
    [Serializable]
    public class NotImplementInterfaceException<T> : Exception
    {
        public NotImplementInterfaceException() : base("The host does not implement " + typeof(T).Name + ".")
        {
        }
    }
}
