/*
 * Builds the root screens object of the visualization tree. Each screen is formatted by the
 * injected screen formatter, and the results become its children. The object also carries three
 * attributes: the start screen reference, the number of variables in use, and a recursive count of
 * variable-reference attributes found in the formatted screens. The start screen and variable
 * count come from the shared entities manager. The reference count is read back from the
 * already-formatted children. Because of that, the children must be built before the counts are
 * taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    internal class ScreenCollectionFormatter : IObjectFormatter<IEnumerable<IGraphicScreen>>
    {
        private readonly IIdGenerator _idGenerator;
        private readonly IObjectFormatter<IGraphicScreen> _screenFormatter;
        private readonly ICommonVisualizationEntitiesManager _variableManager;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;

        private readonly IVisualizationRoot _root;

        public ScreenCollectionFormatter(IIdGenerator idGenerator, IObjectFormatter<IGraphicScreen> screenFormatter,
            ICommonVisualizationEntitiesManager variableManager, IVisualizationTypesRepository visualizationTypesRepository, IVisualizationRoot root)
        {
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _screenFormatter = screenFormatter ?? throw new ArgumentNullException(nameof(screenFormatter));
            _variableManager = variableManager ?? throw new ArgumentNullException(nameof(variableManager));
            _visualizationTypesRepository = visualizationTypesRepository ?? throw new ArgumentNullException(nameof(visualizationTypesRepository));
            _root = root ?? throw new ArgumentNullException(nameof(root));
        }

        public FormatObject MakeFormattedObject(IEnumerable<IGraphicScreen> screens)
        {
            // The start screen is always the first screen of the root, not the first item of the
            // screens argument. First() throws InvalidOperationException when the root has no
            // screens.
            var startScreenId = _variableManager.GetScreenId(_root.Screens.First().Id);

            // The manager's screen id is stored as raw bytes in the platform's byte order. Their
            // width follows the type that GetScreenId returns.
            var startScreenAttributeValue = BitConverter.GetBytes(startScreenId);
            var idOfStartScreenAttribute =
                _visualizationTypesRepository.GetAttributeTypeId(ScreensManagerTypeName, "StartScreen");
            var startScreenAttribute = new FormatAttribute(
                idOfStartScreenAttribute,
                StartScreenValueType,
                startScreenAttributeValue);

            // ToList forces every screen to be formatted here, once. CountAllVariableReferences
            // can then walk the finished objects, and the same list becomes the children.
            var formattedChildScreens = screens.Select(_screenFormatter.MakeFormattedObject).ToList();
            // One shared type byte marks both count attributes as constant ushort values.
            var attributeValue = AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                AttributeFormatter.GetValueTypeBinary(typeof(ushort)));
            // The variable count comes from the manager's VariablesInUse, not from the screens.
            // The cast keeps only the low 16 bits in an unchecked context.
            var variablesCount = new FormatAttribute(AllVariablesCountId, attributeValue,
                BitConverter.GetBytes((ushort)_variableManager.VariablesInUse.Count()));
            // Example: two screens whose trees hold 3 and 5 attributes of VariableRefernceType
            // give 8, stored as two bytes.
            var variableReferences = CountAllVariableReferences(formattedChildScreens);
            var variablesRefencesCount = new FormatAttribute(AllVariableReferncesId, attributeValue,
                BitConverter.GetBytes(variableReferences));
            var formatObject =
                new FormatObject(formattedChildScreens, new List<FormatAttribute> { startScreenAttribute, variablesCount, variablesRefencesCount },
                    _visualizationTypesRepository.GetObjectTypeId(ScreensManagerTypeName), _idGenerator.GetNextId());
            return formatObject;
        }


        /// <summary>
        /// Walks the whole subtree depth-first from each given object and collects every attribute
        /// whose ValueType equals VariableRefernceType. This includes the attributes of the given
        /// objects themselves. An empty input yields 0.
        /// </summary>
        private ushort CountAllVariableReferences(IEnumerable<FormatObject> formattedScreens)
        {
            var attributes = new List<FormatAttribute>();

            void SelectChildAttributes(IEnumerable<FormatObject> formattedObject)
            {
                foreach (var form in formattedObject)
                {
                    attributes.AddRange(form.Attibutes.Where(e => e.ValueType == AttributeFormatter.VariableRefernceType));
                    SelectChildAttributes(form.ChildFormatObjects);
                }
            }

            SelectChildAttributes(formattedScreens);
            // The count is narrowed to ushort to match the two-byte value written by the caller.
            return (ushort)attributes.Count;
        }

        private const string ScreensManagerTypeName = "ScreensManager";
        private const byte StartScreenValueType = 35;
        private const byte AllVariablesCountId = 11;
        private const byte AllVariableReferncesId = 12;
    }
}
