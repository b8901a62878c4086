// The start's project: the joined parts, the IDE's write of their device parameters to the device and
// read back into the models, its save (each node container commits its user changes, children first) and
// its build of the device's extension modules.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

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

        public IList<JoinedModule> Modules { get; }

        public void WriteToDevice()
        {
            Host.Device.Write(Modules.Where(m => m.Model != null).SelectMany(m => m.Model.GetDeviceParameters(Host.Device)).ToList());
        }

        /// <summary>Returns the models' errors, one per line; empty when all read.</summary>
        public string ReadFromDevice()
        {
            Host.Device.EnsureOnline();
            var errors = new StringBuilder();
            foreach (var module in Modules.Where(m => m.Model != null))
            {
                Host.Device.Read(module.Model.GetDeviceParameters(Host.Device).ToList());
                module.Container.UpdateModelFromParameters(out string error);
                errors.Append(error);
            }
            return errors.ToString();
        }

        public void Save()
        {
            foreach (var module in Modules)
            {
                Commit(module.Container.GetTreeNode());
            }
        }

        /// <summary>The build log: one line per extension module.</summary>
        public List<string> Build() => new ModulesBuilder(Host).Build();

        private static void Commit(NTreeNode node)
        {
            foreach (NTreeNode child in node.Nodes)
            {
                Commit(child);
            }
            ((((TreeNodeEx)node).ParamsContainer) as ICommitUserChanges)?.Commit();
        }
    }
}
