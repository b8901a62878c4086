// Stand-in for the IDE SDK's property converter that keeps its input error for the property grid to take.
using System;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IExceptionInterceptor
    {
        Exception Release();
    }
}
