// The start's project: the joined parts, and the IDE's write of their device parameters to the device
// and read back into the models.
using System.Collections.Generic;
using System.Linq;
using System.Text;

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
    }
}
