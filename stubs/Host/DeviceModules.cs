// Stand-in for the IDE's extension modules of the device: the module types of the device package, the
// modules added to the project (their models), the project tree node that holds their nodes, and the
// program diagram's elements of their inputs and outputs.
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

        public ModuleType Find(string hardwareDev) => Types.First(type => string.Equals(type.Description.Dev, hardwareDev, StringComparison.OrdinalIgnoreCase));

        /// <summary>Adds the module and, the first time, the diagram elements of its inputs and outputs.</summary>
        public void Add(IModelInfo model)
        {
            if (Models.Contains(model))
            {
                return;
            }
            Models.Add(model);
            var module = (IDeviceModuleModelInfo)model;
            var description = Find(module.HardwareDev).Description;
            var slot = string.Format(Resources.TitleSlotTemplate, module.SlotNumber + 1);
            module.InputIdentificators.AddRange(description.InputDescriptions.Select(input => AddElement(input, description, slot)));
            module.OutputIdentificators.AddRange(description.OutputDescriptions.Select(output => AddElement(output, description, slot)));
            Drawing.SmartRefreshAllViews();
        }

        /// <summary>The modules of an opened project, each with its diagram elements made anew.</summary>
        public void Replace(List<IModelInfo> models)
        {
            Models.Clear();
            Elements.Clear();
            foreach (var model in models)
            {
                ((IDeviceModuleModelInfo)model).InputIdentificators.Clear();
                ((IDeviceModuleModelInfo)model).OutputIdentificators.Clear();
                Add(model);
            }
        }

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

        private Guid AddElement(InOutDescription description, DeviceDescription module, string slot)
        {
            var element = new InputOutputElement(description, module) { Title = description.Title + slot, Drawing = Drawing };
            Elements.Add(element);
            return element.UniqueId;
        }

        private static uint Slot(object node) => ((IDeviceModuleModelInfo)((TreeNodeEx)node).ParamsContainer.GetModelInfo()).SlotNumber;
    }
}
