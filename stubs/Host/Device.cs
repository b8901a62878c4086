// Stand-in for the connected device: its description, its connection, its parameter memory (written and read
// through the parameters that it hands out as the IDE's IDeviceParameterFactory; a write-only one is not read)
// and its password.
using System;
using System.Collections.Generic;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.ContainersVer2;
using Owen.ProgrammableRelay.Series200;

namespace Host
{
    public sealed class Device : IDeviceParameterFactory
    {
        /// <param name="graphicDisplay">A graphic display device (its screens edited by 005) instead of the symbol display.</param>
        public Device(bool graphicDisplay = false)
        {
            Password = new DevicePassword(this);
            if (graphicDisplay)
            {
                Description.DeviceFamily = GraphicDisplayFamily();
            }
        }

        public DeviceInstanceInfo Info { get; } = new DeviceInstanceInfo { DeviceUniqueId = Guid.NewGuid() };

        public DeviceDescription Description { get; } = CreateDescription();

        public bool IsOnline { get; set; } = true;

        /// <summary>Parameter values by address (name, and [index] where it has one).</summary>
        public Dictionary<string, string> Memory { get; } = new Dictionary<string, string>();

        public DevicePassword Password { get; }

        public IParameter Create(string name, Type type, int index, string description, bool readOnly)
            => new DeviceParameter(name, type, index, description, readOnly);

        public void Write(IEnumerable<IParameter> parameters)
        {
            EnsureOnline();
            foreach (DeviceParameter parameter in parameters)
            {
                if (!parameter.ReadOnly)
                {
                    Memory[parameter.Address] = parameter.Value;
                }
            }
        }

        public void Read(IEnumerable<IParameter> parameters)
        {
            EnsureOnline();
            foreach (DeviceParameter parameter in parameters)
            {
                if (!parameter.WriteOnly && Memory.TryGetValue(parameter.Address, out var value))
                {
                    parameter.Value = value;
                }
            }
        }

        public void EnsureOnline()
        {
            if (!IsOnline)
            {
                throw new DeviceOfflineException();
            }
        }

        /// <summary>
        /// What the device is: its inputs and outputs, two RS-485 interfaces (whose models the current
        /// model factory makes), registers 512 to 767 reachable over the network, Modbus master support,
        /// floats, texts in code page 1251.
        /// </summary>
        private static DeviceDescription CreateDescription()
        {
            var description = InputsOutputs.Create();
            description.CanFloat = true;
            description.CodePage = 1251;
            description.MasterModbus.Supported = true;
            description.Architecture.StorageDescriptions.Add(new StorageDescription(new[] { new AddressOutside { AddressRegister = "512", Count = 256 } }) { StorageType = StorageType.Network });
            for (var slot = 0; slot < 2; slot++)
            {
                description.Rs485Interfaces.Add(new Rs485InterfaceDescription { ModelFactory = "ElreVio.InterfaceRs485.Factories.InterfaceRs485ModelFactory", CanAdd = true, CanRemove = true });
            }
            // A series 200 relay: its symbol display (16 characters, 4 lines, code page 1251), edited by the screens manager.
            description.DeviceFamily = new DeviceFamily { VersionContainers = 1, Display = new SymbolsDisplay { Width = 16, Height = 4, CodePage = 1251 } };
            return description;
        }

        /// <summary>
        /// A graphic display device's family (containers version 2): the screens manager hands its screens to the
        /// graphic editor (005), whose module the visualization loads from this library and class as a command
        /// processor; its control catalogue is 005's embedded one, its editor configuration the file 005 ships
        /// into the device package (the program's folder).
        /// </summary>
        public static DeviceFamily GraphicDisplayFamily() => new ContainersVer2System
        {
            ResourceVisualObjects = "GraphicDisplayControls.xml",
            Display = new GraphicsDisplay
            {
                Width = 480,
                Height = 272,
                CodePage = 1251,
                AdditionalConfigurationFile = "GraphicDisplayConfiguration.xml",
                VisualizationModuleLibrary = "ElreVio.LibraryGraphDisplay.dll",
                VisualizationModuleClass = "ElreVio.LibraryGraphDisplay.VisualizationAdapter",
            },
        };
    }
}
