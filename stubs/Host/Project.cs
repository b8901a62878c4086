// The start's project: the joined parts and the input/output elements; the IDE's write of their device
// parameters to the device and read back into the models (over every node of the project tree); its project
// file, saved and opened (the parts joined anew); for the interface modules the IDE's further interfaces;
// the build of the devices' Modbus data and of the device's extension modules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class Project
    {
        /// <param name="screens">Loads the visualization module's screens (an opened project), null for its default ones.</param>
        public Project(ModuleHost host, IEnumerable<ModuleEntry> entries, Action<IModuleVisualization> screens = null)
        {
            Host = host;
            // The extension modules' nodes are made anew under the device's modules node.
            var modulesNode = host.DeviceModules.Node.GetTreeNode();
            foreach (var node in modulesNode.Nodes.Cast<NTreeNode>().ToList())
            {
                modulesNode.Nodes.Remove(node);
            }
            // The extension modules' elements are joined to the input/output modules as the modules are joined.
            InputOutputs = new InputOutputModules(host, global::Host.Modules.InputOutputs);
            host.DeviceModules.InputOutputs = InputOutputs;
            Modules = entries.Select(entry => entry.Join(host)).ToList();
            // An opened project's modules are joined in the start's order, shown in the order of their slots.
            host.DeviceModules.Sort(modulesNode.Nodes);
            JoinInterfaces();
            // 009: the visualization module (the screens manager), made and initialized as the IDE does.
            host.Visualization.Join(global::Host.Modules.Visualization, screens);
        }

        public ModuleHost Host { get; }

        public List<JoinedModule> Modules { get; }

        public InputOutputModules InputOutputs { get; }

        public List<InputOutputElement> Elements { get; } = new List<InputOutputElement>();

        /// <summary>The device's inputs and outputs, each of which can take an element.</summary>
        public IEnumerable<InOutDescription> Points => Host.Device.Description.InputDescriptions.Concat(Host.Device.Description.OutputDescriptions);

        public InputOutputElement AddElement(InOutDescription point)
        {
            var element = InputOutputs.Join(point, null);
            Elements.Add(element);
            return element;
        }

        public void WriteToDevice()
        {
            Host.Device.Write(Containers().SelectMany(container => container.GetModelInfo().GetDeviceParameters(Host.Device))
                .Concat(Elements.SelectMany(e => e.GetDeviceParameters(Host.Device))).ToList());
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
            foreach (var element in Elements)
            {
                Host.Device.Read(element.GetDeviceParameters(Host.Device).ToList());
                string error = null;
                element.Container?.UpdateModelFromParameters(out error);
                errors.Append(error);
            }
            return errors.ToString();
        }

        /// <summary>Each node container commits its user changes, children first.</summary>
        public void Save()
        {
            foreach (var module in Modules)
            {
                Commit(module.Container.GetTreeNode());
            }
        }

        /// <summary>
        /// The IDE's project save: the nodes commit their user changes, then the project file takes what the
        /// parts handed the host, binary serialized as one graph: the interfaces and project variables, the
        /// elements (each as its module, parameter index and saved model), the screens (009's JSON in a .evpj
        /// file, else its binary), the Modbus master's devices and variables, the containers' stored values
        /// and the extension modules with their elements' saved models.
        /// </summary>
        public void Save(string path)
        {
            Save();
            var json = Path.GetExtension(path) == ".evpj";
            var screens = Host.Visualization.Module;
            var saved = new object[]
            {
                Host.Rs485.Models, Host.Variables.All, Host.Rs485.DefaultSettings,
                Elements.Select(e => new SavedElement { Module = e.Description.ModuleName, ParameterId = e.Description.ParameterId, Data = e.Serialize() }).ToList(),
                json, (json ? screens.SerializeToJson() : screens.Serialize()).ToArray(),
                Host.Logic.Save(), Host.ParameterContainers.StoreModels, Host.DeviceModules.Models,
                Host.DeviceModules.Save()
            };
            using (var file = File.Create(path))
            {
                new BinaryFormatter().Serialize(file, saved);
            }
        }

        /// <summary>
        /// The IDE's project open: the host takes the file's data, then the parts are joined anew (they load
        /// what the host keeps, the visualization its screens) and the elements are joined to their modules.
        /// </summary>
        public Project Open(string path)
        {
            object[] saved;
            using (var file = File.OpenRead(path))
            {
                saved = (object[])new BinaryFormatter().Deserialize(file);
            }
            foreach (var container in Modules.Select(m => m.Container).OfType<IDisposable>())
            {
                container.Dispose();
            }
            Host.Variables.Replace((List<VariableDescriptor>)saved[1]);
            Host.Rs485.Replace((List<IModelInfo>)saved[0], saved[2]);
            Host.Logic.Load((object[])saved[6]);
            Host.ParameterContainers.Save((List<IModelInfo>)saved[7]);
            Host.DeviceModules.Replace((List<IModelInfo>)saved[8], (Dictionary<Guid, string>)saved[9]);
            // Of the extension modules, those the project kept are joined (a removed one stays out).
            var project = new Project(Host, global::Host.Modules.All.Where(entry => entry.HardwareDev == null
                || Host.DeviceModules.Models.Any(model => ((IDeviceModuleModelInfo)model).HardwareDev == entry.HardwareDev)),
                module => ((bool)saved[4] ? (Action<IEnumerable<byte>>)module.DeserializeFromJson : module.Deserialize)((byte[])saved[5]));
            project.Elements.AddRange(((List<SavedElement>)saved[3]).Select(item => project.InputOutputs.Join(
                project.Points.Single(point => point.ModuleName == item.Module && point.ParameterId == item.ParameterId), item.Data)));
            return project;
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

        public string Build() => new Builder(Host).Build();

        /// <summary>A node for each further interface of the project, after the interface module's first one.</summary>
        private void JoinInterfaces()
        {
            var index = Modules.FindIndex(joined => joined.Module is IInterfaceModule);
            if (index >= 0)
            {
                var module = (IInterfaceModule)Modules[index].Module;
                Modules.InsertRange(index + 1, Host.Rs485.Models.Skip(1).Select(model => new JoinedModule(module, model, module.CreateNodeContainer(model))));
            }
        }

        /// <summary>The node containers of the project tree, each part's and those below it (an extension module's elements go to its block, not to the device).</summary>
        private IEnumerable<INodeContainer> Containers()
        {
            return Modules.SelectMany(joined => new[] { joined.Container.GetTreeNode() }.Concat(joined.Container.GetTreeNode().GetAllChildTreeNodes()))
                .OfType<TreeNodeEx>()
                .Where(node => !(node.Tag is InputOutputElement))
                .Select(node => node.ParamsContainer)
                .ToList();
        }

        private static void Commit(NTreeNode node)
        {
            foreach (NTreeNode child in node.Nodes)
            {
                Commit(child);
            }
            ((((TreeNodeEx)node).ParamsContainer) as ICommitUserChanges)?.Commit();
        }

        [Serializable]
        private sealed class SavedElement
        {
            public string Module { get; set; }

            public int ParameterId { get; set; }

            public string Data { get; set; }
        }
    }
}
