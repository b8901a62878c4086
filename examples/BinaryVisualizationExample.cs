using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ElreVio.BinaryVisualizationFormat;
using ElreVio.GraphicInterfaces;

namespace Examples
{
    /// <summary>
    /// 001: packs a small graphic-display visualization (two screens, an integer editor bound to a
    /// variable, an indication with an image, a device button with actions, a transition by variable)
    /// into the device's VizuConfig.bin and exp container file.
    /// Usage: vizu-build [OUTDIR [GraphicDisplayLowResources | SlotDisplay]]
    /// </summary>
    public static class BinaryVisualizationExample
    {
        public const string Template = "VisuTemplate.exp";
        public const string Container = "Visu.exp";

        public static int Run(string[] args)
        {
            // With no arguments the output goes to a vizu-build folder under the temp path, and
            // the display type falls back to GraphicDisplayLowResources.
            var folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "vizu-build");
            var displayType = args.Length > 1 ? args[1] : DisplayTypes.GraphicDisplayLowResources;
            var model = new VizuModel();
            var resources = new VizuResources();
            // The used-resources dictionary starts empty on every run.
            var adapter = CreateAdapter(folder, displayType, model, new Dictionary<Guid, byte[]>());

            adapter.Build(model.Root, resources);

            // Single() throws unless the build recorded exactly one resource, so this line also
            // checks that the whole visualization went into one blob.
            Console.WriteLine($"{displayType}: {resources.Resources.Single().Resource.Count()} bytes at 0x{resources.Resources.Single().Address:X4}");
            Console.WriteLine($"device RAM estimate: {adapter.CalculateDeviceRamUsage(model.Root)} bytes");
            foreach (var link in resources.Links)
            {
                // Single() throws if a link names a variable the model does not list.
                Console.WriteLine($"variable {model.Variables.Single(v => v.Id == link.Variable).Name} (id {adapter.GetVariableId(link.Variable)}): "
                    + $"node {link.NodeIndex} of {link.Container}{(link.IsReadWrite ? ", read-write" : "")}");
            }
            Console.WriteLine("written: " + Path.Combine(folder, "VizuConfig.bin") + ", " + Path.Combine(folder, "ConfigBin.txt") + ", " + Path.Combine(folder, Container));
            return 0;
        }

        /// <summary>
        /// Writes the device package's exp template into the folder and makes the adapter as the editor
        /// (005) does, with the editor's value converters.
        /// </summary>
        public static SerializeAdapter CreateAdapter(string folder, string displayType, VizuModel model, Dictionary<Guid, byte[]> usedResources)
        {
            Directory.CreateDirectory(folder);
            // The configuration names this template by bare file name, so it is written into the
            // output folder before the adapter is made. It overwrites any earlier copy on each
            // run.
            File.WriteAllText(Path.Combine(folder, Template),
                "<CONTAINER>\n  NAME=VISU\n</CONTAINER>\n<PROPERTIES>\n</PROPERTIES>\n<DESCRIPTORS>\n</DESCRIPTORS>\n<NODE_KAT>\n</NODE_KAT>\n");
            // The string converter captures this configuration, so strings are encoded with its
            // Encoding (UTF-8) plus a trailing NUL. For example, "Alarm!" becomes 7 bytes.
            var configuration = new VizuConfiguration { DisplayType = displayType };
            // Multi-byte values use BitConverter, so they are written in the host byte order.
            var converters = new Dictionary<Type, Func<object, IPackerFacade, byte[]>>
            {
                { typeof(IVariable), (v, f) => BitConverter.GetBytes(f.GetVariableId(((IVariable)v).Id)) },
                { typeof(string), (v, f) => configuration.Encoding.GetBytes((string)v + "\0") },
                { typeof(byte), (v, f) => new[] { Convert.ToByte(v) } },
                { typeof(bool), (v, f) => new[] { Convert.ToByte(v) } },
                { typeof(ushort), (v, f) => BitConverter.GetBytes(Convert.ToUInt16(v)) },
                { typeof(float), (v, f) => BitConverter.GetBytes(Convert.ToSingle(v)) },
                // An image goes into the resource blob; the attribute holds its reference.
                { typeof(uint), (v, f) => v is Bitmap image ? f.ConvertImage(image, (Guid)image.Tag, "image").ToArray() : BitConverter.GetBytes(Convert.ToUInt32(v)) },
            };
            // The adapter gets the model as its variable selector and the configuration for the
            // template and container names.
            return new SerializeAdapter(converters, usedResources, folder, model, configuration);
        }
    }

    /// <summary>
    /// The visualization: screen "Main" (label, integer editor on T, indication on Alarm with an image,
    /// button F1: short click to "Alarms", long click resets Alarm) and screen "Alarms" (label, back to
    /// "Main" when Alarm is set).
    /// </summary>
    public class VizuModel : IVariableSelector
    {
        public VizuVariable Temperature = new VizuVariable("T", VariableType.Dint);
        public VizuVariable Alarm = new VizuVariable("Alarm", VariableType.Bool);
        public VizuScreen Main = new VizuScreen("Main");
        public VizuScreen Alarms = new VizuScreen("Alarms");
        public VizuRoot Root;

        public VizuModel()
        {
            // The uint converter unboxes Tag as a Guid, so every image bitmap needs a Guid tag; a
            // null or other tag throws there.
            var image = new Bitmap(8, 8) { Tag = Guid.NewGuid() };
            Main.Controls.Add(new VizuControl("LabelModel", new VizuProperty("Text", VariableType.String16, "Temperature")));
            // MaxValue is a uint and Precision a byte, matching the uint and byte keys of the
            // converter table.
            Main.Controls.Add(new VizuControl("IntegerEditorModel", new VizuProperty("Variable", VariableType.Dint, Temperature),
                new VizuProperty("MaxValue", VariableType.UInt32, 500u), new VizuProperty("Precision", VariableType.Byte, (byte)1)));
            Main.Controls.Add(new VizuControl("IndicationModel", new VizuProperty("Variable", VariableType.Bool, Alarm),
                new VizuProperty("Image", VariableType.UInt32, image) { FormatterType = FormatterType.Image }) { IsSetsVariableBindingToReadonly = true });
            // The same instance serves as F1's short-click action and as a transition of Main, so
            // both share one Id.
            var toAlarms = new VizuAction(ActionType.ScreenTransition, Alarms.Id) { Source = Main, Target = Alarms };
            // The constructor's title also passes through VizuControl's type argument, but
            // VizuButton then overwrites Name.
            Main.Buttons.Add(new VizuButton(1, "F1",
                new VizuProperty("ShortClick", VariableType.Action, new VizuActionGroup(toAlarms)),
                new VizuProperty("LongClick", VariableType.Action, new VizuActionGroup(new VizuAction(ActionType.Reset, Alarm.Id) { Variable = Alarm }))));
            Main.TransitionList.Add(toAlarms);
            Alarms.Controls.Add(new VizuControl("LabelModel", new VizuProperty("Text", VariableType.String16, "Alarm!")));
            Alarms.TransitionList.Add(new VizuTransition { Source = Alarms, Target = Main, Variable = Alarm });
            // The collection initializer adds to the existing ScreenList in this order: Main, then
            // Alarms.
            Root = new VizuRoot { ScreenList = { Main, Alarms } };
        }

        public IEnumerable<VizuVariable> Variables => new[] { Temperature, Alarm };

        /// <summary>
        /// No prompt is shown; the current variable is returned unchanged, including null.
        /// </summary>
        public IVariable SelectVariable(IEnumerable<VariableType> allowedTypes, IVariable current = null) => current;

        /// <summary>
        /// Throws for an id that is not Temperature's or Alarm's.
        /// </summary>
        public IVariable GetVariableById(Guid variableId) => Variables.Single(v => v.Id == variableId);
    }

    public class VizuRoot : IVisualizationRoot
    {
        public List<IGraphicScreen> ScreenList = new List<IGraphicScreen>();
        public IEnumerable<IGraphicScreen> Screens => ScreenList;
        /// <summary>
        /// There are no tree nodes or groups; only the flat ScreenList is seen.
        /// </summary>
        public IEnumerable<IScreenTreeNodeModel> ScreenNodes => Enumerable.Empty<IScreenTreeNodeModel>();
        public IEnumerable<ITreeNode> ScreenGroups => Enumerable.Empty<ITreeNode>();
        public ITheme GlobalStyle => null;
        public IScreenTreeNodeModel GetScreenWithControl(Guid controlId) => null;
        /// <summary>
        /// Single() throws when no screen, or more than one, has this name.
        /// </summary>
        public IGraphicScreen GetScreenByFullName(string screenName) => ScreenList.Single(s => s.FullName == screenName);
        public string GetScreenNameById(Guid id) => ScreenList.Single(s => s.Id == id).FullName;
        public ITreeNode GetNodeById(Guid id) => null;
    }

    public class VizuScreen : IGraphicScreen
    {
        public List<IControl> Controls = new List<IControl>();
        public List<IDeviceButton> Buttons = new List<IDeviceButton>();
        public List<ITransition> TransitionList = new List<ITransition>();
        public List<IElementProperty> PropertyList = new List<IElementProperty>();

        public VizuScreen(string title) => Title = title;

        /// <summary>
        /// The setter copies the sequence into a new list, so later changes to the source do not
        /// reach the screen.
        /// </summary>
        public IEnumerable<IControl> ControlElements { get => Controls; set => Controls = value.ToList(); }
        public IEnumerable<IDeviceButton> DeviceButtons => Buttons;
        /// <summary>
        /// Buttons follow the controls, which works because VizuButton derives from VizuControl.
        /// </summary>
        public IEnumerable<IControl> InteractiveElements => Controls.Concat(Buttons);
        public IEnumerable<ITransition> Transitions => TransitionList;
        public IEnumerable<IElementProperty> Properties => PropertyList;
        public Guid Id { get; } = Guid.NewGuid();
        /// <summary>
        /// Lookups by full name use Title, so renaming a screen changes how it is found.
        /// </summary>
        public string FullName => Title;
        public string Title { get; set; }
    }

    public class VizuControl : IControl
    {
        public VizuControl(string type, params IElementProperty[] properties)
        {
            // Name carries the library's model namespace, while Title keeps the short type name.
            Name = "ElreVio.LibraryGraphDisplay.Models." + type;
            Title = type;
            Properties = properties;
        }

        public Guid Id { get; } = Guid.NewGuid();
        public IEnumerable<IElementProperty> Properties { get; set; }
        public string Title { get; }
        public string Name { get; protected set; }
        public bool IsSetsVariableBindingToReadonly { get; set; }
        /// <summary>
        /// With a null validator the value is left as it is.
        /// </summary>
        public void VerifyValue(ref object value, IPropertyValidator validator) => validator?.Validate(ref value, this);
    }

    public class VizuButton : VizuControl, IDeviceButton
    {
        public VizuButton(int idOnDevice, string title, params IElementProperty[] properties) : base(title, properties)
        {
            // This replaces the namespaced Name that the base constructor built from the title.
            Name = "DeviceButtonModel";
            IdOnDevice = idOnDevice;
        }

        public int IdOnDevice { get; }
        public bool IsNotSet => false;
        public string ImagePath => "";
        /// <summary>
        /// Never raised.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// A property; holding a variable or an action group, it is the binding of their variables.
    /// </summary>
    public class VizuProperty : IVariableProperty, IFormatterType
    {
        public VizuProperty(string name, VariableType type, object value)
        {
            Name = name;
            TypeProperty = type;
            Value = value;
        }

        public object Value { get; set; }
        public string Name { get; }
        public Guid Id { get; } = Guid.NewGuid();
        public string DisplayName => Name;
        public VariableType TypeProperty { get; }
        public FormatterType FormatterType { get; set; }
        /// <summary>
        /// Every property is a read-write binding unless this is set otherwise.
        /// </summary>
        public bool IsReadWriteBinding { get; set; } = true;

        /// <summary>
        /// A variable value gives its one id. An action group gives the ids of its actions that
        /// have a variable. Any other value gives none.
        /// </summary>
        public IEnumerable<Guid> VariablesIds => Value is IVariable variable ? new[] { variable.Id }
            : (Value as IActionGroup)?.Actions.OfType<IActionWithVariable>().Where(a => a.Variable != null).Select(a => a.Variable.Id) ?? Enumerable.Empty<Guid>();
    }

    public class VizuVariable : IVariable
    {
        public VizuVariable(string name, VariableType type)
        {
            Name = name;
            Type = type;
        }

        public Guid Id { get; } = Guid.NewGuid();
        public string Name { get; set; }
        /// <summary>
        /// A variable is never empty and always read-write.
        /// </summary>
        public bool IsEmpty => false;
        public VariableType Type { get; }
        public bool IsReadWrite => true;
    }

    /// <summary>
    /// An action of a device button; a screen transition is also a transition of its source screen.
    /// </summary>
    public class VizuAction : IActionWithVariable, ITransition
    {
        public VizuAction(ActionType type, Guid targetId)
        {
            Type = type;
            TargetId = targetId;
        }

        public Guid TargetId { get; }
        public ActionType Type { get; }
        public IVariable Variable { get; set; }
        public Guid Id { get; } = Guid.NewGuid();
        public IGraphicScreen Source { get; set; }
        public IGraphicScreen Target { get; set; }
    }

    public class VizuTransition : ITransitionByVariable
    {
        public Guid Id { get; } = Guid.NewGuid();
        public IGraphicScreen Source { get; set; }
        public IGraphicScreen Target { get; set; }
        public IVariable Variable { get; set; }
    }

    public class VizuActionGroup : IActionGroup
    {
        public VizuActionGroup(params IAction[] actions) => Actions = actions;

        public IEnumerable<IAction> Actions { get; }
        /// <summary>
        /// Never raised.
        /// </summary>
        public event EventHandler ValueChanged;
    }

    public class VizuConfiguration : IDeviceFormattingConfiguration
    {
        public bool ZOrderIsDirect => false;
        /// <summary>
        /// Both paths are bare file names.
        /// </summary>
        public string VisualizationContainerTemplatePath => BinaryVisualizationExample.Template;
        public string VisualizationContainerPath => BinaryVisualizationExample.Container;
        public Encoding Encoding => Encoding.UTF8;
        public int Version { get; set; } = 1;
        public string DisplayType { get; set; }
    }

    /// <summary>
    /// The editor's record of what a build gives the device: resources and variable links.
    /// </summary>
    public class VizuResources : ICompilationResourcesManager
    {
        public List<(IEnumerable<byte> Resource, ushort Address, string Name)> Resources = new List<(IEnumerable<byte>, ushort, string)>();
        public List<(Guid Variable, string Container, int NodeIndex, bool IsReadWrite)> Links = new List<(Guid, string, int, bool)>();

        public void AddCompiledResource(IEnumerable<byte> resource, ushort resourceTargetAddress, string resourceName) =>
            Resources.Add((resource, resourceTargetAddress, resourceName));

        /// <summary>
        /// isInput is stored as IsReadWrite, which Run prints as "read-write".
        /// </summary>
        public void AddVariableLinkToNodeInExpFile(Guid variable, string containerName, int nodeIndex, bool isInput) =>
            Links.Add((variable, containerName, nodeIndex, isInput));
    }
}
