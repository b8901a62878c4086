/*
 * Sets up one display-editing session from a display descriptor. It reads the visual element
 * factories and loads the XML editor configuration from the device package, then builds the
 * converters, serializer, screen factory and visualization tree, and registers the shared services
 * in the global SimpleIoc container. CreateVisualizationTree must run before Build,
 * CalculateDeviceRamUsage or LibraryGroupDescriptors, because those read the fields and static
 * properties it sets. The static properties and container registrations are process-wide, so each
 * new tree replaces what an earlier one set. Commands go to a VisualizationCommandProcessor
 * created in the constructor.
 */
using CommandProcessor;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Compilation;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Factories;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay;
using ElreVio.LibraryGraphDisplay.Models;
using ElreVio.LibraryGraphDisplay.Persistency;
using ElreVio.LibraryGraphDisplay.Persistency.Converters;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;
using ElreVio.LibraryGraphDisplay.Simulation;
using ElreVio.LibraryGraphDisplay.Tree;
using ElreVio.GraphicInterfaces;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ElreVio.LibraryGraphDisplay
{
    /// <summary>
    /// Binary serialization skips the NonSerialized fields, so the host, tree and configuration are
    /// null after deserialization until CreateVisualizationTree runs again.
    /// </summary>
    [Serializable]
    public sealed class VisualizationAdapter : ICommandProcessor
    {
        private IDisplayDescriptor _displayDescriptor = null;
        private ConvertersManager _convertersManager = null;
        /// <summary>
        /// Created empty by InitializeModule and handed to each packer built in Build and
        /// CalculateDeviceRamUsage.
        /// </summary>
        private Dictionary<Guid, byte[]> _usedResourcesDictionary = null;
        [NonSerialized]
        private VisualizationHost _visualizationHost = null;
        [NonSerialized]
        private VisualizationTreeModel _visualizationTree = null;
        /// <summary>
        /// Read from the descriptor's ResourceVisualObjects; the serializer, the editor factories
        /// and the library groups all use these factories.
        /// </summary>
        private IEnumerable<VisualElementFactory> _visualElementFactories = null;
        /// <summary>
        /// Filled on the first read of LibraryGroupDescriptors and returned from then on;
        /// InitializeModule does not clear it.
        /// </summary>
        private IEnumerable<LibraryGroup> _screenLibraryGroups = null;
        [NonSerialized]
        private ElreVio.LibraryGraphDisplay.EditrosConfigurations.DeviceEditorConfiguration _configuration = null;
        private ISimulationManager _simulationManager = null;

        public VisualizationAdapter()
        {
            // The processor gets this adapter, so commands arriving through Handle can act on its
            // state.
            CommandProcessor = new VisualizationCommandProcessor(this);
        }

        /// <summary>
        /// Screen description initialize
        /// </summary>
        private void InitializeModule(IDisplayDescriptor displayDescriptor)
        {
            // A null descriptor throws here, before any field or static value is changed.
            _displayDescriptor = displayDescriptor ?? throw new ArgumentNullException(nameof(displayDescriptor));
            _usedResourcesDictionary = new Dictionary<Guid, byte[]>();
            // Width and height go into static properties, so every adapter instance sees the
            // values from the last descriptor.
            ScreenWidth = (uint)displayDescriptor.Width;
            ScreenHeight = (uint)displayDescriptor.Height;
            var visualControlsReader = new VisualControlsReader(
                _displayDescriptor.ResourceVisualObjects
            );
            _visualElementFactories = visualControlsReader.GetVisualElements();
            // Runs last, so the container and messenger are emptied before CreateVisualizationTree
            // registers fresh services.
            Reset();
        }

        /// <summary>
        /// Each call resolves the service from SimpleIoc again, so it follows whichever instance is
        /// registered at call time.
        /// </summary>
        private class TransitionsRepositoryProxy : IScreensFullNameToIdMapService
        {
            public Guid GetScreenCurrentSessionIdByName(string name)
            {
                return SimpleIoc.Default.GetInstance<IScreensFullNameToIdMapService>().GetScreenCurrentSessionIdByName(name);
            }

            public string GetScreenNameById(Guid screenId)
            {
                return SimpleIoc.Default.GetInstance<IScreensFullNameToIdMapService>().GetScreenNameById(screenId);
            }
        }

        /// <summary>
        /// Create a visual elements tree using a window descriptor
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="externalProcessor"></param>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        internal VisualizationTreeModel CreateVisualizationTree(IEventAggregator eventAggregator,
                                                                ICommandProcessor externalProcessor,
                                                                IDisplayDescriptor descriptor)
        {

            // Must come first: it resets the container, so any registration made before this line
            // would be lost.
            InitializeModule(descriptor);
            IMessenger messenger = Messenger.Default;
            this.CommonBusMessenger = messenger;
            GraphicThemeManager themeManager = new GraphicThemeManager(messenger, null);
            SimpleIoc.Default.Register<IMessenger>(() => messenger);
            // The host must exist before the editor factory is built below, because that factory
            // receives _visualizationHost.
            _visualizationHost = new VisualizationHost(eventAggregator, externalProcessor, messenger, descriptor.DevicePackageLocation);
            DevicePackageLocation = descriptor.DevicePackageLocation;

            TransitionsRepository transitionsRepo = new TransitionsRepository();
            var variablesReferencesManager = new VariablesReferencesManager(_visualizationHost, messenger);
            // Also sets _configuration as a side effect; the ConvertersManager, the serializer and
            // the simulation manager below depend on it, so this order must be kept.
            ScreenEditorFactory = InitializeScreenEditorModelFactory(DevicePackageLocation, variablesReferencesManager);
            _convertersManager = new ConvertersManager(_configuration);
            VariableSelector variableSelector = new VariableSelector(_visualizationHost);
            var variableDescriptorConverter = new VariableDescriptorConverter(_visualizationHost);
            var actionConverter = new ActionGroupsConverter(variableSelector, transitionsRepo);
            var dynamicStringConverter = new DynamicStringsGroupConverter();
            var legacyEnumConverter = new EnumConverter();
            // Wraps the variable, action, dynamic-string and enum converters into one converter
            // for the persistency serializer.
            var persistenceTypeConverter = new DecoratorConverter(variableDescriptorConverter, actionConverter, dynamicStringConverter, legacyEnumConverter);

            var persistencyModelSerializer = new PersistencyModelSerializer(_visualElementFactories, ScreenEditorFactory, _displayDescriptor, persistenceTypeConverter, _visualizationHost, variablesReferencesManager, transitionsRepo, themeManager, _configuration, messenger);

            ScreenFactory = new ScreensNodeFactory(messenger, ScreenEditorFactory, _visualizationHost, persistencyModelSerializer);
            _visualizationTree = new VisualizationTreeModel(ScreenFactory, persistencyModelSerializer, _visualizationHost, variablesReferencesManager, messenger);
            SimpleIoc.Default.Register<IHostVariableManager>(() => _visualizationHost);
            SimpleIoc.Default.Register<IHostProject>(() => _visualizationHost);
            SimpleIoc.Default.Register<IVisualizationRoot>(() => _visualizationTree);
            SimpleIoc.Default.Register<IVariableSelector>(() => variableSelector);
            // The true flag makes SimpleIoc create the instance now, bound to the tree built just
            // above.
            SimpleIoc.Default.Register<IScreensFullNameToIdMapService>(() => new ScreensFullNameToIdMapService(_visualizationTree), true);
            SimpleIoc.Default.Register<IReadOnlyTransitionRepository>(() => transitionsRepo);
            SimpleIoc.Default.Register<ITransitionsRepository>(() => transitionsRepo);
            // Created immediately as well; the HostEventsHandler below fetches this same instance
            // from the container.
            SimpleIoc.Default.Register<TransitionsConsistencyService>(() => new TransitionsConsistencyService(transitionsRepo, _visualizationTree, messenger, _visualizationHost), true);
            SimpleIoc.Default.Register<IReadOnlyThemeManager>(() => themeManager);
            SimpleIoc.Default.Register<IThemeManager>(() => themeManager);
            // Simulation manager initialization
            _simulationManager =
                (_configuration is GraphicScreenEditorConfiguration graphicConfiguration)
                ? new SimulationManager(_visualizationHost, ScreenWidth, ScreenHeight, DevicePackageLocation, graphicConfiguration.DeviceButtons, themeManager, messenger)
                : NoSimulationManager.Instance;

            var hostEventsHandler = new HostEventsHandler(_visualizationTree, SimpleIoc.Default.GetInstance<TransitionsConsistencyService>(), variablesReferencesManager, transitionsRepo, _simulationManager);
            // From here on, host events reach the tree, transition consistency, variable
            // references and the simulation manager.
            eventAggregator.RegisterHandler(hostEventsHandler);
            return _visualizationTree;
        }

        private ScreenEditorModelFactory InitializeScreenEditorModelFactory(string devicePackageLocation, IVariablesReferencesManager referencesManager)
        {
            // A missing or whitespace-only configuration file name stops initialization with a
            // resource message.
            if (string.IsNullOrWhiteSpace(_displayDescriptor.AdditionalConfigurationFile))
                throw new ArgumentException(Resources.ErrorNoScreenConfiguration);
            XmlSerializer serializer = new XmlSerializer(typeof(DeviceEditorConfiguration));
            // The path is relative to the device package; FileMode.Open throws if the file does
            // not exist.
            using (Stream readerStream = new FileStream(Path.Combine(devicePackageLocation, _displayDescriptor.AdditionalConfigurationFile), FileMode.Open))
            {
                _configuration = (DeviceEditorConfiguration)serializer.Deserialize(readerStream);
                // Slots produce a slot factory sized from the descriptor, and a graphic
                // configuration produces a visual factory; any other derived configuration type
                // throws.
                switch (_configuration)
                {
                    case SlotsConfiguration slotsConfiguration:
                        return new SlotScreenEditorModelFactory(slotsConfiguration.Slots, _visualizationHost, referencesManager,
                                                                _displayDescriptor.Width, _displayDescriptor.Height, _visualElementFactories, _displayDescriptor);
                    case GraphicScreenEditorConfiguration graphicConfiguration:
                        return new VisualScreenEditorModelFactory(_displayDescriptor, _visualizationHost, referencesManager, graphicConfiguration, CreateSpecialBuilder());
                    default:
                        throw new ArgumentException(Resources.ErrorScreenConfigurationNotSupported);
                }
            }

            // The special-controls builder is always created for the low-resource graphic display
            // type.
            ISpecialViusalControlsBuilder CreateSpecialBuilder()
                => new SpecialControlsBuilder(_visualElementFactories, _displayDescriptor, DisplayTypes.GraphicDisplayLowResources);
        }



        /// <summary>
        /// Set to Messenger.Default in CreateVisualizationTree; null before that.
        /// </summary>
        internal IMessenger CommonBusMessenger { get; private set; }

        internal CompilationResourcesManager Build()
        {
            // Builds a new packer on each call from the current converters, resources, package
            // location, configuration and the IVariableSelector registered in the container. It
            // therefore needs CreateVisualizationTree to have run.
            var packer = PackerFacadeFactory.Create(_convertersManager, _usedResourcesDictionary, DevicePackageLocation, SimpleIoc.Default.GetInstance<IVariableSelector>(), _configuration);
            CompilationResourcesManager compilationResourcesManager = new CompilationResourcesManager();
            // The packer writes its output into the fresh manager that is returned.
            packer.Build(_visualizationTree, compilationResourcesManager);
            return compilationResourcesManager;
        }

        internal RamUsage CalculateDeviceRamUsage()
        {
            // Slot configurations report System memory and graphic ones External; any other type
            // throws NotSupportedException.
            MemoryType SelectType() => _configuration switch
            {
                SlotsConfiguration _ => MemoryType.System,
                GraphicScreenEditorConfiguration _ => MemoryType.External,
                _ => throw new NotSupportedException(_configuration.ToString())
            };

            var packer = PackerFacadeFactory.Create(_convertersManager, _usedResourcesDictionary, DevicePackageLocation, SimpleIoc.Default.GetInstance<IVariableSelector>(), _configuration);
            // Arguments are evaluated left to right, so the packer computes usage before
            // SelectType runs; an unsupported configuration throws only after that calculation.
            return new RamUsage(
                packer.CalculateDeviceRamUsage(_visualizationTree),
                SelectType()
            );
        }

        internal IEnumerable<LibraryGroup> LibraryGroupDescriptors
        {
            get
            {
                // Skips factories whose TypeGroup is "_". Each remaining factory creates a sample
                // control for the static ScreenEditorFactory's display type, so that static must
                // already be set.
                IEnumerable<LibraryElement> InitScreenLibraryElements()
                {
                    var layerableScreenCompatibleItems = _visualElementFactories
                        .Where(item => item.TypeGroup != "_")
                        .Select(item => new
                        {
                            control = item.CreateElement(ScreenEditorFactory.DisplayType()),
                            factory = item
                        })
                        .Select(item => new LibraryElement(
                                item.control,
                                item.factory.GroupNameElement,
                                item.factory.LibraryElementDescription,
                                item.factory.LibraryControlImageName
                            ))
                        .ToList();
                    return layerableScreenCompatibleItems;
                }

                // Built once and cached; later reads return the same list.
                if (_screenLibraryGroups is null)
                {
                    // One LibraryGroup is created per distinct GroupName. For example, elements in
                    // groups A, A and B give two groups: A with two elements and B with one.
                    var result = InitScreenLibraryElements()
                                            .GroupBy(e => e.GroupName)
                                            .ToDictionary(g => g.Key, g => g.ToList())
                                            .Select(kvp => new LibraryGroup(null, null, kvp.Key, kvp.Value))
                                            .ToList();
                    _screenLibraryGroups = result;
                }

                return _screenLibraryGroups;
            }
        }

        /// <summary>
        /// Static and shared by all instances; set by InitializeModule from the descriptor.
        /// </summary>
        public static uint ScreenHeight { get; private set; }

        public static uint ScreenWidth { get; private set; }

        /// <summary>
        /// Static; replaced each time CreateVisualizationTree runs.
        /// </summary>
        internal static IScreensNodesFactory ScreenFactory { get; private set; }

        internal static ScreenEditorModelFactory ScreenEditorFactory { get; private set; }

        /// <summary>
        /// Build and CalculateDeviceRamUsage pack whatever tree is assigned here.
        /// </summary>
        internal VisualizationTreeModel VisualizationTree { get => _visualizationTree; set => _visualizationTree = value; }

        public string DevicePackageLocation { get; set; }

        internal VisualizationCommandProcessor CommandProcessor { get; }

        /// <summary>
        /// Null until CreateVisualizationTree creates the host.
        /// </summary>
        internal IHost VisualizationHost { get => _visualizationHost; }

        public CommandResult Handle(Command command)
        {
            return this.CommandProcessor.Handle(command);
        }

        /// <summary>
        /// Reset visualization engine
        /// clear static fields
        /// </summary>
        static private void Reset()
        {
            // The messenger held in the container is reset first, because after SimpleIoc.Reset it
            // can no longer be retrieved. Messenger.Default is reset afterwards.
            if (SimpleIoc.Default.IsRegistered<IMessenger>())
                (SimpleIoc.Default.GetInstance<IMessenger>() as Messenger)?.ResetAll();
#pragma warning disable
            SimpleIoc.Default.Reset();
            ((Messenger)Messenger.Default).ResetAll();
#pragma warning restore
        }

    }
}
