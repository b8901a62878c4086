/*
 * Repository of InterfaceModel objects, visible only inside this assembly.
 */
using System.Collections.Generic;
namespace MasterModbus.Domain
{
    interface IInterfaceRepository
    {
        IEnumerable<InterfaceModel> GetAll();
    }
}
