/*
 * Turns a visualization model into the single binary configuration file written to the device. It
 * assigns ids, formats variables, actions, dynamic strings and screens into a FormatObject tree,
 * packs the tree, and appends the collected resource bytes. One IdGenerator and one entities
 * manager are shared by every formatter, so later formatters look up the ids that earlier steps
 * drew. The adapter also passes itself as the IPackerFacade to attribute formatting, which exposes
 * variable id lookup and image conversion. RAM usage estimates come from a calculator chosen by
 * the configured display type.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElreVio.BinaryVisualizationFormat.Formatters;
using ElreVio.GraphicInterfaces;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.BinaryVisualizationFormat.ResourceCalculators;
using OwenFormatTreePacker;
using System;
using System.Drawing;

namespace ElreVio.BinaryVisualizationFormat
{
    /// <summary>
    /// Converts visual elements, actions, strings etc. from internal representation format
    /// to binary format suitable for on-head device programming.
    /// </summary>
    public class SerializeAdapter : IPackerFacade
    {
        private readonly CommonVisualizationEntitiesManager _visualizationEntitiesManager;
        private readonly string _compilationPath;
        private readonly IDeviceFormattingConfiguration _configuration;
        /// <summary>
        /// Per-type conversion functions passed on to the attribute and string formatters. Each one
        /// takes a value and a facade and returns bytes.
        /// </summary>
        private readonly Dictionary<System.Type, Func<object, IPackerFacade, byte[]>> _typeConverters;
        private readonly VisualizationResourcesRepository _visualizationResourcesRepo;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
        private readonly IDisplayResourceCalculator _displayResourceCalculator;


        private const ushort _visualizationFileRegisterInDevice = 0x6000;
        private const string _visualizationFileNameInDevice = "VizuConfig.bin";

        private readonly FormatPacker _objSerializer = new FormatPacker();


        public SerializeAdapter(System.Collections.Generic.Dictionary<System.Type, 
            System.Func<object, IPackerFacade, byte[]>> typeConverters, 
            System.Collections.Generic.Dictionary<System.Guid, byte[]> usedResourcesDictionary,
            string compilationPath,
            IVariableSelector selector,
            IDeviceFormattingConfiguration configuration)
        {
            _visualizationEntitiesManager = new CommonVisualizationEntitiesManager(selector);
            _typeConverters = typeConverters ?? throw new ArgumentNullException(nameof(typeConverters));
            _visualizationResourcesRepo = new VisualizationResourcesRepository(usedResourcesDictionary);
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            _visualizationTypesRepository = new VisualizationTypesRepository(configuration.DisplayType);
            _compilationPath = compilationPath;
            // Must stay after the _configuration assignment, because the switch reads its
            // DisplayType. An unsupported display type makes the constructor throw
            // NotSupportedException.
            _displayResourceCalculator = CreateResourceCalculator();
        }

        private IDisplayResourceCalculator CreateResourceCalculator()
        {
            switch (_configuration.DisplayType)
            {
                case "GraphicDisplayLowResources":
                    return new GraphicDisplayResourceCalculator();
                case "SlotDisplay":
                    return new SlotDisplayResourceCalculator();
                default: throw new NotSupportedException(_configuration.DisplayType);
            }
        }

        public void Build(IVisualizationRoot root, ICompilationResourcesManager resourceManager)
        {
            // A fresh generator and address calculator are created for each build, so ids restart
            // at 1 and variable offsets at 0 every time.
            var idGenerator = new IdGenerator();
            var memoryAddressCalculator = new PrMemoryAddressCalculator();

            // Clearing first keeps resource bytes from an earlier Build out of this file.
            _visualizationResourcesRepo.ResourceFile.Clear();

            var screens = root.Screens.ToList();
            // With no screens, nothing is compiled or written, not even the debug files.
            if (screens.Count == 0)
                return;

            // Must run before the collections below, because their formatters look up screen and
            // variable ids from the manager.
            _visualizationEntitiesManager.AssignIdsToVisualizationEntities(
                screens, 
                root.GlobalStyle,
                idGenerator);


            // Both collections are formatted here, before the screen formatters are even
            // constructed.
            var actionsCollection = CreateActionsCollection(screens, idGenerator, _visualizationEntitiesManager);
            var stringsCollection = CreateStringsCollection(screens, idGenerator);

            // The expression generator receives only the Guids of the variables in use, plus the
            // same entities manager.
            var expGenerator = new VisualizationExpGenerator(new VariablesUidRepository(
                _visualizationEntitiesManager.VariablesInUse.Select(v => v.Id)), _visualizationEntitiesManager,
                _configuration.VisualizationContainerTemplatePath, _configuration.VisualizationContainerPath);
            expGenerator.GenerateVisuExp(_compilationPath, resourceManager);

            var screenFormatter = new ScreenFormatter(
                new AttributeFormatter(_visualizationEntitiesManager,
                    _visualizationTypesRepository, this, _visualizationEntitiesManager, _typeConverters),
                idGenerator, _visualizationTypesRepository,
                _visualizationEntitiesManager, _configuration.ZOrderIsDirect
            );

            var screensFormatter = new ScreenCollectionFormatter(idGenerator, screenFormatter,
                _visualizationEntitiesManager, _visualizationTypesRepository, root);

            var varsFormatter = new VariablesCollectionFormatter(
                                new VariablesFormatter(_visualizationEntitiesManager, memoryAddressCalculator, _visualizationTypesRepository),
                                            _visualizationTypesRepository, idGenerator
                                                            );

            // The child order here is the order of objects in the packed tree: variables, actions,
            // strings, screens. Variables and screens are formatted at this point, while the list
            // is being built.
            var objectsList = new List<FormatObject>
            {
                varsFormatter.MakeFormattedObject(_visualizationEntitiesManager.VariablesInUse),
                actionsCollection,
                stringsCollection,
                screensFormatter.MakeFormattedObject(screens)
            };

            // The version attribute is a single byte with value 1, tagged as Uint8.
            var version = new FormatAttribute(_visualizationTypesRepository.GetAttributeTypeId("Visualization", "Version"), (byte)SerializationTypeCode.Uint8, new byte[] { 1 });

            // The root object takes its id only after every child has been formatted, so any ids
            // the children drew come before it.
            var visualization = new FormatObject(objectsList, new List<FormatAttribute>() { version },
                                                            _visualizationTypesRepository.GetObjectTypeId("Visualization"),
                                                                            idGenerator.GetNextId());

            // File layout: the packed object tree, followed directly by the resource bytes
            // collected so far.
            var fullConfig = new List<byte>(_objSerializer.PackObj(visualization).Concat(_visualizationResourcesRepo.ResourceFile));
            // Writes a copy of the binary and a text dump of the object tree into the compilation
            // path. File.WriteAllBytes and File.WriteAllText overwrite existing files.
            void DebugFileOutput()
            {
                File.WriteAllBytes(Path.Combine(_compilationPath, _visualizationFileNameInDevice), fullConfig.ToArray());
                File.WriteAllText(Path.Combine(_compilationPath, "ConfigBin.txt"), visualization.ToString());
            }
            // Registers the bytes under the fixed device register and file name constants.
            resourceManager.AddCompiledResource(fullConfig, _visualizationFileRegisterInDevice, _visualizationFileNameInDevice);
            DebugFileOutput();
        }

        /// <summary>
        /// Builds the action formatters: ordinary action groups and screen transition groups. Both
        /// share the id generator and entities manager and are wrapped in one collection formatter
        /// that runs over all screens.
        /// </summary>
        private FormatObject CreateActionsCollection(
            IEnumerable<IGraphicScreen> screens,
            IIdGenerator idGenerator,
            ICommonVisualizationEntitiesManager manager)
        {

            var actionFormatter =
                new ActionsGroupsFormatter(new ActionsGroupFormatter(new ActionFormatter(idGenerator,
                    _visualizationEntitiesManager), idGenerator, _configuration.Version),
                    idGenerator, _visualizationEntitiesManager);

            var actionGroupForScreenTransitions = new ScreenTransitionFormatter(idGenerator, manager);

            var screenTransitionsCollectionFormatter = new ScreenTransitionsFormatter(idGenerator,
                actionGroupForScreenTransitions, _configuration.Version);

            var actionFormattersHolder = new ActionsCollectionFormatter(new ScreensTransitionsGroupFormatter(idGenerator, manager,
                screenTransitionsCollectionFormatter), actionFormatter);

            return actionFormattersHolder.MakeFormattedObject(screens);
        }

        private FormatObject CreateStringsCollection(IEnumerable<IGraphicScreen> screens, IIdGenerator idGenerator)
        {
            // A lazy query that yields every property value on every control element that is a
            // dynamic string group. Duplicates are not removed here.
            var strings = screens
             .SelectMany(s => s.ControlElements)
             .SelectMany(c => c.Properties)
             .Select(p => p.Value)
             .OfType<IDynamicStringGroup>();

            var stringFormatter = new StringsCollectionFormatter(
                new DynamicStringGroupFormatter(
                    new DynamicStringFormatter(idGenerator, _typeConverters),
                    idGenerator, _typeConverters, _configuration.Version
                    ),
                    _visualizationEntitiesManager, idGenerator);

            return stringFormatter.MakeFormattedObject(strings);
        }

        /// <summary>
        /// Only valid after Build has assigned ids. Before that, the manager's variable table is
        /// null.
        /// </summary>
        public ushort GetVariableId(System.Guid variableGuid)
        {
            return _visualizationEntitiesManager.GetVariableId(variableGuid);
        }

        public IEnumerable<byte> ConvertImage(Bitmap image, Guid imageGuid, string imageName)
        {
            // Conversion goes to the resource repository, keyed by imageGuid.
            return _visualizationResourcesRepo.ConvertImage(image, imageGuid);
        }

        /// <summary>
        /// Independent of Build: the display-specific calculator works directly from the model.
        /// </summary>
        public int CalculateDeviceRamUsage(IVisualizationRoot root)
        {
            return _displayResourceCalculator.CalculateRamUsage(root);
        }
    }
}
