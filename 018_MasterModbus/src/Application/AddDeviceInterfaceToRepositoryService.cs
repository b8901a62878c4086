using MasterModbus.Data;
using MasterModbus.Domain;

namespace MasterModbus.Application
{
    /// <summary>
    /// Fills the interface repository with the links the host's device description lists.
    /// </summary>
    internal sealed class AddDeviceInterfaceToRepositoryService
    {
        private readonly IOutputAdapter _outputAdapter;

        public AddDeviceInterfaceToRepositoryService(IOutputAdapter outputAdapter)
        {
            _outputAdapter = outputAdapter;
        }

        /// <summary>
        /// Adds one model per description, in the order the host lists them. The repository is not
        /// cleared first, so entries already in it stay.
        /// </summary>
        public void AddTo(InterfaceRepository repository)
        {
            foreach (var description in _outputAdapter.GetInterfaceDescriptions())
            {
                repository.Add(new InterfaceModel(description.Name, description.DisplayName,
                    description.InterfaceType, description.MaxDeviceCount));
            }
        }
    }
}
