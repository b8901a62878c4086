// Stand-in for the IDE's extension modules of the device: the module types of the device package, the
// modules added to the project (their models), the project tree node that holds their nodes, and the
// program diagram's elements of their inputs and outputs, joined to the input/output modules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Properties;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class DeviceModules
    {
        private Dictionary<Guid, string> _saved = new Dictionary<Guid, string>();

        public DeviceModules(Device device)
        {
            Types = DevicePackage.CreateModuleTypes(device);
            Node = new DeviceModulesNode(this);
        }

        public List<ModuleType> Types { get; }

        public List<IModelInfo> Models { get; } = new List<IModelInfo>();

        public NDrawingDocument Drawing { get; } = new NDrawingDocument();

        public List<InputOutputElement> Elements { get; } = new List<InputOutputElement>();

        public DeviceModulesNode Node { get; }

        /// <summary>The project's input/output modules, which join the elements.</summary>
        public InputOutputModules InputOutputs { get; set; }

        public ModuleType Find(string hardwareDev) => Types.First(type => string.Equals(type.Description.Dev, hardwareDev, StringComparison.OrdinalIgnoreCase));

        /// <summary>Adds the module and, the first time, the diagram elements of its inputs and outputs (a kept module's with their saved models).</summary>
        public void Add(IModelInfo model)
        {
            var module = (IDeviceModuleModelInfo)model;
            if (!Models.Contains(model))
            {
                Models.Add(model);
            }
            else if (Elements.Any(element => module.InputIdentificators.Contains(element.UniqueId)))
            {
                return;
            }
            var description = Find(module.HardwareDev).Description;
            var slot = string.Format(Resources.TitleSlotTemplate, module.SlotNumber + 1);
            AddElements(module.InputIdentificators, description.InputDescriptions, description, slot);
            AddElements(module.OutputIdentificators, description.OutputDescriptions, description, slot);
            Drawing.SmartRefreshAllViews();
        }

        /// <summary>The modules of an opened project and their elements' saved models (by the elements' ids that the modules keep); the elements are made anew as the modules are joined.</summary>
        public void Replace(List<IModelInfo> models, Dictionary<Guid, string> elements)
        {
            Models.Clear();
            Elements.Clear();
            Models.AddRange(models);
            _saved = elements;
            Drawing.SmartRefreshAllViews();
        }

        /// <summary>The elements' saved models, by their ids.</summary>
        public Dictionary<Guid, string> Save() => Elements.ToDictionary(element => element.UniqueId, element => element.Serialize());

        public void Remove(IModelInfo model)
        {
            Models.Remove(model);
            var module = (IDeviceModuleModelInfo)model;
            Elements.RemoveAll(element => module.InputIdentificators.Contains(element.UniqueId) || module.OutputIdentificators.Contains(element.UniqueId));
            Drawing.SmartRefreshAllViews();
        }

        /// <summary>Orders the module nodes by slot.</summary>
        public void Sort(NTreeNodeCollection nodes)
        {
            nodes.Sort(Comparer<object>.Create((x, y) => Slot(x).CompareTo(Slot(y))), false);
        }

        public T GetElement<T>(Guid elementId) where T : class => Elements.FirstOrDefault(element => element.UniqueId == elementId) as T;

        public IDisposable CreateWaitCursor()
        {
            var cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            return new Disposable(() => Cursor.Current = cursor);
        }

        private void AddElements(List<Guid> elements, List<InOutDescription> points, DeviceDescription module, string slot)
        {
            var saved = elements.ToList();
            elements.Clear();
            elements.AddRange(points.Select((point, channel) => AddElement(point, module, slot, saved.ElementAtOrDefault(channel))));
        }

        private Guid AddElement(InOutDescription description, DeviceDescription module, string slot, Guid saved)
        {
            _saved.TryGetValue(saved, out var data);
            var element = InputOutputs.Join(description, data, module);
            element.Title = description.Title + slot;
            element.Drawing = Drawing;
            Elements.Add(element);
            return element.UniqueId;
        }

        private static uint Slot(object node) => ((IDeviceModuleModelInfo)((TreeNodeEx)node).ParamsContainer.GetModelInfo()).SlotNumber;
    }
}
