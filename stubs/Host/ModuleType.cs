// Stand-in for an extension module type of the device package: its description, the part's factories
// that the package names (the module's handler, its configuration block) and the package's values of its
// inputs' and outputs' parameters, for the names that no element gives.
using System;
using System.Collections.Generic;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class ModuleType
    {
        public ModuleType(DeviceDescription description, Type moduleFactory, Type parametersFactory)
        {
            Description = description;
            ModuleFactory = moduleFactory;
            ParametersFactory = (IDeviceModuleParametersFactory)Activator.CreateInstance(parametersFactory, true);
        }

        public DeviceDescription Description { get; }

        /// <summary>The IDeviceModuleFactory of modules that have a page, else null.</summary>
        public Type ModuleFactory { get; }

        public IDeviceModuleParametersFactory ParametersFactory { get; }

        public List<IParameter> InputParameters { get; } = new List<IParameter>();

        public List<IParameter> OutputParameters { get; } = new List<IParameter>();
    }
}
