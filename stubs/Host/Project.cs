// The start's project: the joined parts and the input/output elements; the IDE's write of their device
// parameters to the device and read back into the models (over every node of the project tree); its save
// (each node container commits its user changes, children first) and the elements saved to and loaded from
// the project file (each as its module, parameter index and saved model); for the interface modules the IDE's
// further interfaces and project file (the interfaces and project variables, binary serialized); the build
// of the devices' Modbus data and of the device's extension modules.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.Json;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class Project
    {
        public Project(ModuleHost host, IEnumerable<ModuleEntry> entries)
        {
            Host = host;
            // The extension modules' nodes are made anew under the device's modules node.
            var modulesNode = host.DeviceModules.Node.GetTreeNode();
            foreach (var node in modulesNode.Nodes.Cast<NTreeNode>().ToList())
            {
                modulesNode.Nodes.Remove(node);
            }
            Modules = entries.Select(entry => entry.Join(host)).ToList();
            InputOutputs = new InputOutputModules(host, global::Host.Modules.InputOutputs);
            JoinInterfaces(false);
            // 009: the visualization module (the screens manager), made and initialized as the IDE does.
            host.Visualization.Join(global::Host.Modules.Visualization);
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

        public string SaveElements()
        {
            return JsonSerializer.Serialize(Elements.Select(e => new SavedElement
            {
                Module = e.Description.ModuleName,
                ParameterId = e.Description.ParameterId,
                Data = e.Serialize()
            }).ToList());
        }

        /// <summary>Replaces the elements with the saved ones.</summary>
        public void LoadElements(string text)
        {
            var saved = JsonSerializer.Deserialize<List<SavedElement>>(text);
            var elements = saved.Select(item => InputOutputs.Join(
                Points.Single(point => point.ModuleName == item.Module && point.ParameterId == item.ParameterId), item.Data)).ToList();
            Elements.Clear();
            Elements.AddRange(elements);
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
            Host.Variables.Replace((List<VariableDescriptor>)state[1]);
            Host.Rs485.Replace((List<IModelInfo>)state[0], state[2]);
            JoinInterfaces(true);
        }

        public string Build() => new Builder(Host).Build();

        /// <summary>
        /// One node per interface of the project, after the interface module's first one; anew: each
        /// with a new page.
        /// </summary>
        private void JoinInterfaces(bool anew)
        {
            var index = Modules.FindIndex(joined => joined.Module is IInterfaceModule);
            if (index < 0)
            {
                return;
            }
            var module = (IInterfaceModule)Modules[index].Module;
            var kept = anew ? new List<JoinedModule>() : Modules.Where(joined => joined.Module is IInterfaceModule).ToList();
            Modules.RemoveAll(joined => joined.Module is IInterfaceModule);
            Modules.InsertRange(index, Host.Rs485.Models.ToList().Select(model =>
                kept.FirstOrDefault(joined => joined.Model == model) ?? new JoinedModule(module, model, module.CreateNodeContainer(model))));
        }

        /// <summary>The node containers of the project tree, each part's and those below it.</summary>
        private IEnumerable<INodeContainer> Containers()
        {
            return Modules.SelectMany(joined => new[] { joined.Container.GetTreeNode() }.Concat(joined.Container.GetTreeNode().GetAllChildTreeNodes()))
                .OfType<TreeNodeEx>()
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

        private sealed class SavedElement
        {
            public string Module { get; set; }

            public int ParameterId { get; set; }

            public string Data { get; set; }
        }
    }
}
