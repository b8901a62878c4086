// Stand-in for the IDE's hosting of the visualization module (009): it makes the module, hands it the window
// (IMainFrameFacade: the docked panels), the device's visualization data (the element catalogue and the
// buttons' events), the document tabs of its editors, the library browser, the property panel's element, the
// command manager and the project's modified state, the event aggregator of its modules (a graphic display's
// editor, 005, and the screens manager tell each other of their changes through it); and it builds the screens
// for the project.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CommandProcessor;
using ElreVio.Visualization.Domain.ContainersVer2;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.InternalVisualization.Messages.Events;
using Owen.General;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.VisualStructures;

namespace Host
{
    public sealed class VisualizationHost : IMainFrameFacade, IEventAggregator
    {
        private readonly ModuleHost _host;
        private Events _events;

        public VisualizationHost(ModuleHost host)
        {
            _host = host;
            var data = new VisualizationSourceData
            {
                ElementsDescription = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device", "visualization.xml"))
            };
            var keys = new[] { "F1", "F2", "F3", "F4", "Up", "Down", "Enter", "Esc" };
            data.ButtonEvents.AddRange(keys.Select((key, index) => new ButtonEvent(index + 1, key)));
            SourceData = data;
            Simulation = new Simulation(this);
        }

        public ModuleHost Host => _host;

        /// <summary>The module (made when the project joins it), its type is 009's VisualizationAdapter.</summary>
        public IModuleVisualization Module { get; private set; }

        public VisualizationSourceData SourceData { get; }

        public CommandManager CommandManager { get; } = new CommandManager();

        public LibraryBrowser LibraryBrowser { get; } = new LibraryBrowser();

        public List<Control> DockPanels { get; } = new List<Control>();

        /// <summary>The IDE's simulation of the program (a graphic display's screens follow it).</summary>
        public Simulation Simulation { get; }

        public List<NUIDocument> Documents { get; } = new List<NUIDocument>();

        /// <summary>The element the property panel shows.</summary>
        public object SelectedElement { get; private set; }

        public bool IsModified { get; set; }

        public event Action Changed;

        public event Action<NUIDocument> DocumentActivated;

        public event Action<string> Tooltip;

        /// <summary>
        /// Makes the module for the device and joins it (Initialize), then gives it its screens as the IDE does:
        /// the default screens for a new project, else the project's saved ones (load).
        /// </summary>
        public void Join(Type moduleType, Action<IModuleVisualization> load = null)
        {
            Leave();
            // The module's controls would install the window's synchronization context on this thread; the
            // program's message loop installs its own, so the caller's is kept.
            var context = System.Threading.SynchronizationContext.Current;
            _events = new Events();
            Module = (IModuleVisualization)Activator.CreateInstance(moduleType);
            Module.Initialize(this, _host, this);
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            if (load == null)
            {
                Module.InitializeScreensManager();
            }
            else
            {
                load(Module);
            }
            IsModified = false;
            Changed?.Invoke();
        }

        public void Leave()
        {
            if (Module != null)
            {
                Simulation.Leave();
            }
            Documents.ToList().ForEach(RemoveContainer);
            (Module as IDisposable)?.Dispose();
            Module = null;
            // The module's panels go with it (the IDE's docking forgets a disposed panel).
            DockPanels.RemoveAll(panel => panel.IsDisposed || panel.Controls.Cast<Control>().Any(child => child.IsDisposed));
            LibraryBrowser.Tabs.Clear();
            SelectedElement = null;
            Changed?.Invoke();
        }

        /// <summary>A module's event goes to the handlers the modules registered (those of the module joined last).</summary>
        public void Publish(Event @event) => _events.Publish(@event);

        public IDisposable RegisterHandler(object handler) => _events.RegisterHandler(handler);

        public void AddDockPanel(Control panel, DockStyle dockStyle)
        {
            panel.Dock = dockStyle;
            panel.Visible = true;
            if (!DockPanels.Contains(panel))
            {
                DockPanels.Add(panel);
            }
            Changed?.Invoke();
        }

        public void UnregisterDockPanel(Control panel)
        {
            DockPanels.Remove(panel);
            Changed?.Invoke();
        }

        public NUIDocument AddContainer(Control container, string title)
        {
            var document = new NUIDocument(title, container);
            Documents.Add(document);
            ActivateContainer(document);
            return document;
        }

        public void ActivateContainer(NUIDocument document) => DocumentActivated?.Invoke(document);

        public void RemoveContainer(NUIDocument document)
        {
            Documents.Remove(document);
            Changed?.Invoke();
        }

        public void OnNameScreenChanged(string title, NUIDocument document)
        {
            document.Text = title;
            Changed?.Invoke();
        }

        public void SelectPropertyElement(object element)
        {
            SelectedElement = element;
            Changed?.Invoke();
        }

        /// <summary>An element's tip, told in the status bar: its markup (bold, escaped brackets) shown as plain text.</summary>
        public void SetTooltip(string text) => Tooltip?.Invoke(text == null ? null : WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty)));

        public void SetModified()
        {
            IsModified = true;
            Changed?.Invoke();
        }

        /// <summary>The variables by their ids (one line).</summary>
        public string PackVariables(IEnumerable<IVariableDescriptor> variables) => string.Join(";", variables.Select(variable => variable.UniqueId));

        public IEnumerable<IVariableDescriptor> UnpackVariables(string packed) =>
            (packed ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => (IVariableDescriptor)_host.Variables.Find(Guid.Parse(id)) ?? UnsetVariable.Instance).ToList();

        /// <summary>A pasted variable: the project's own one of that id (it must be there).</summary>
        public IVariableDescriptor AddVariable(IVariableDescriptor variable) =>
            _host.Variables.Find(variable.UniqueId) ?? throw new ArgumentException("The variable " + variable.NameVariable + " is not in the project.");

        /// <summary>
        /// Builds the screens as the IDE's builder does: the compiled screens are packed (each object its kind
        /// and properties; constant values apart) and the module tells the room they take in the device. A graphic
        /// display's screens reserve their room while compiled and then write their files for the device.
        /// </summary>
        public string Build()
        {
            var builder = new Builder(_host);
            var built = Module.Compiling(builder);
            if (built is GraphicVisualObject graphic)
            {
                return BuildGraphic(graphic, builder);
            }
            var compiled = (VisualizationStructure)built;
            var visualization = new List<byte>();
            var constants = new List<byte>();
            foreach (var screen in compiled.Screens)
            {
                Pack(screen, visualization, constants);
            }
            var size = Module.GetAllocatedSize(visualization, constants);
            var text = new StringBuilder();
            text.AppendLine($"{compiled.Screens.Count} screens, {visualization.Count} bytes of visualization, {constants.Count} bytes of constants: {size} bytes in the device.");
            foreach (var screen in compiled.Screens)
            {
                text.AppendLine(screen.ToString());
            }
            return text.ToString();
        }

        /// <summary>The room reserved, the device resources written and the variables linked to the containers.</summary>
        private static string BuildGraphic(GraphicVisualObject graphic, Builder builder)
        {
            var text = new StringBuilder($"Reserved: {builder.SystemRam} bytes of system RAM, {builder.VisualizationRam} bytes of visualization RAM.{Environment.NewLine}");
            using (DomainEvents.RegisterHandler<VisualizationResourceRecordCreatedEvent>(record => text.AppendLine($"{record.Name} at 0x{record.Address:X4}: {record.Data.Length} bytes")))
            {
                try
                {
                    graphic.WriteVisualizationData();
                }
                catch (ContractException exception)
                {
                    // The module's refusal (e.g. its WPF theme under Mono) is the build's error; the room stays reserved.
                    text.AppendLine("The device's files were not written: " + exception.Message);
                }
            }
            builder.VisualizationLinks.ForEach(link => text.AppendLine(link));
            return text.ToString();
        }

        private static void Pack(VisualBaseProperty property, List<byte> visualization, List<byte> constants)
        {
            visualization.AddRange(BitConverter.GetBytes(property.Id));
            switch (property)
            {
                case VisualObject visualObject:
                    visualization.Add((byte)visualObject.Children.Count);
                    foreach (var child in visualObject.Properties.Concat(visualObject.Children))
                    {
                        Pack(child, visualization, constants);
                    }
                    break;
                case ConstantProperty constant:
                    visualization.AddRange(BitConverter.GetBytes(constants.Count));
                    constants.AddRange(constant.Value is byte[] bytes ? bytes : Encoding.UTF8.GetBytes(Convert.ToString(constant.Value) ?? string.Empty));
                    break;
                case VariableProperty variable:
                    visualization.AddRange(((VariableDescriptor)variable.Variable)?.UniqueId.ToByteArray() ?? new byte[16]);
                    break;
            }
        }
    }
}
