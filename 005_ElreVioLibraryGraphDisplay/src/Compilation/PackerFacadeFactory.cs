using System;
using System.Collections.Generic;
using ElreVio.BinaryVisualizationFormat;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;

namespace ElreVio.LibraryGraphDisplay.Compilation
{
    /// <summary>
    /// The device format packer (001), writing into the device package folder.
    /// </summary>
    internal static class PackerFacadeFactory
    {
        /// <summary>
        /// Only the manager's Converters collection is passed on. Each call returns a new
        /// SerializeAdapter.
        /// </summary>
        public static IPackerFacade Create(ConvertersManager converters, Dictionary<Guid, byte[]> usedResources, string compilationPath,
            IVariableSelector selector, DeviceEditorConfiguration configuration)
            => new SerializeAdapter(converters.Converters, usedResources, compilationPath, selector, configuration);
    }
}
