// The start's project: the joined parts and the input/output elements; the IDE's write of their device
// parameters to the device and read back into the models; the elements saved to and loaded from the project
// file (each as its module, parameter index and saved model).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class Project
    {
        public Project(ModuleHost host, IEnumerable<ModuleEntry> entries)
        {
            Host = host;
            Modules = entries.Select(entry => entry.Join(host)).ToList();
            InputOutputs = new InputOutputModules(host, global::Host.Modules.InputOutputs);
        }

        public ModuleHost Host { get; }

        public IList<JoinedModule> Modules { get; }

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
            Host.Device.Write(Modules.Where(m => m.Model != null).SelectMany(m => m.Model.GetDeviceParameters(Host.Device))
                .Concat(Elements.SelectMany(e => e.GetDeviceParameters(Host.Device))).ToList());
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
            foreach (var element in Elements)
            {
                Host.Device.Read(element.GetDeviceParameters(Host.Device).ToList());
                string error = null;
                element.Container?.UpdateModelFromParameters(out error);
                errors.Append(error);
            }
            return errors.ToString();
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

        private sealed class SavedElement
        {
            public string Module { get; set; }

            public int ParameterId { get; set; }

            public string Data { get; set; }
        }
    }
}
