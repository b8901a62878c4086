using System.Collections.Generic;
using System.Linq;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Domain;

namespace MasterModbus.Application
{
    /// <summary>
    /// Lists the links of the device; a link is available while it holds fewer devices than its
    /// MaxDeviceCount (-1: no limit).
    /// </summary>
    internal sealed class GetInterfaceService : IGetInterfaceService
    {
        private readonly ISlaveDeviceRepository _slaveDeviceRepository;
        private readonly IInterfaceRepository _interfaceRepository;

        public GetInterfaceService(ISlaveDeviceRepository slaveDeviceRepository, IInterfaceRepository interfaceRepository)
        {
            _slaveDeviceRepository = slaveDeviceRepository;
            _interfaceRepository = interfaceRepository;
        }

        /// <summary>
        /// ToList takes the list once, so callers enumerate a fixed result rather than querying the
        /// repository again.
        /// </summary>
        public IEnumerable<InterfaceDescriptionData> GetAllInterfaces() =>
            _interfaceRepository.GetAll().Select(ToData).ToList();

        public IEnumerable<InterfaceDescriptionData> GetAllAvailableInterfaces() =>
            _interfaceRepository.GetAll().Where(IsAvailable).Select(ToData).ToList();

        /// <summary>
        /// Names compare with ==, which is ordinal and case-sensitive. An unknown name gives false.
        /// </summary>
        public bool CheckInterfaceAvailableByName(string interfaceName) =>
            _interfaceRepository.GetAll().Any(model => model.Name == interfaceName && IsAvailable(model));

        /// <summary>
        /// Any negative MaxDeviceCount means no limit, not only -1. With MaxDeviceCount 2, a link
        /// holding two devices is full, and 0 makes a link never available.
        /// </summary>
        private bool IsAvailable(InterfaceModel model) =>
            model.MaxDeviceCount < 0 || _slaveDeviceRepository.LoadByInterfaceName(model.Name).Count() < model.MaxDeviceCount;

        private static InterfaceDescriptionData ToData(InterfaceModel model) =>
            new InterfaceDescriptionData(model.Name, model.DisplayName, model.InterfaceType, model.MaxDeviceCount);
    }
}
