/*
 * Queries over interface descriptions: all available ones, all known ones, and a by-name
 * availability check that returns bool.
 */
using System.Collections.Generic;
using MasterModbus.Application.BoundaryDataObjects;

namespace MasterModbus.Application
{
    public interface IGetInterfaceService
    {
        IEnumerable<InterfaceDescriptionData> GetAllAvailableInterfaces();
        bool CheckInterfaceAvailableByName(string interfaceName);
        IEnumerable<InterfaceDescriptionData> GetAllInterfaces();
    }
}
