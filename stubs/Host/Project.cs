// The start's project: the joined parts, the IDE's write of their device parameters to the device and
// read back into the models (over every node of the project tree), and for the interface modules the
// IDE's further interfaces, project file (the interfaces and project variables, binary serialized) and
// build of the devices' Modbus data.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using Owen.ExternalInterfaces.Interfaces;

namespace Host
{
    public sealed class Project
    {
        public Project(ModuleHost host, IEnumerable<ModuleEntry> entries)
        {
            Host = host;
            Modules = entries.Select(entry => entry.Join(host)).ToList();
        }

        public ModuleHost Host { get; }

        public List<JoinedModule> Modules { get; }

        public void WriteToDevice()
        {
            Host.Device.Write(Containers().SelectMany(container => container.GetModelInfo().GetDeviceParameters(Host.Device)).ToList());
        }

        /// <summary>Returns the models' errors, one per line; empty when all read.</summary>
        public string ReadFromDevice()
        {
            Host.Device.EnsureOnline();
            var errors = new StringBuilder();
            foreach (var container in Containers())
            {
                Host.Device.Read(container.GetModelInfo().GetDeviceParameters(Host.Device).ToList());
                container.UpdateModelFromParameters(out string error);
                errors.Append(error);
            }
            return errors.ToString();
        }

        /// <summary>An interface in the next free slot, made by the interface module for that slot.</summary>
        public JoinedModule AddInterface()
        {
            var module = (IInterfaceModule)Modules.First(joined => joined.Module is IInterfaceModule interfaceModule && interfaceModule.CanAdd).Module;
            var model = module.CreateModel(new DeviceInfo { SlotNumber = (int)Host.Rs485.GetFreeSlotNumber() });
            var joined = new JoinedModule(module, model, module.CreateNodeContainer(model));
            Modules.Add(joined);
            return joined;
        }

        public void Save(string path)
        {
            using (var file = File.Create(path))
            {
                new BinaryFormatter().Serialize(file, new object[] { Host.Rs485.Models, Host.Variables.All, Host.Rs485.DefaultSettings });
            }
        }

        /// <summary>Replaces the interfaces and project variables by those of the file, each interface with a new page.</summary>
        public void Open(string path)
        {
            object[] state;
            using (var file = File.OpenRead(path))
            {
                state = (object[])new BinaryFormatter().Deserialize(file);
            }
            var module = (IInterfaceModule)Modules.First(joined => joined.Module is IInterfaceModule).Module;
            var index = Modules.FindIndex(joined => joined.Module is IInterfaceModule);
            Modules.RemoveAll(joined => joined.Module is IInterfaceModule);
            Host.Variables.Replace((List<VariableDescriptor>)state[1]);
            Host.Rs485.Replace((List<IModelInfo>)state[0], state[2]);
            Modules.InsertRange(index, Host.Rs485.Models.ToList().Select(model => new JoinedModule(module, model, module.CreateNodeContainer(model))));
        }

        public string Build() => new Builder(Host.Variables).Build(Host.Rs485.Models);

        /// <summary>The node containers of the project tree, each part's and those below it.</summary>
        private IEnumerable<INodeContainer> Containers()
        {
            return Modules.SelectMany(joined => new[] { joined.Container.GetTreeNode() }.Concat(joined.Container.GetTreeNode().GetAllChildTreeNodes()))
                .OfType<TreeNodeEx>()
                .Select(node => node.ParamsContainer)
                .ToList();
        }
    }
}
