/*
 * Turns one screen into a screen object that has a single Form child. The screen's properties
 * become attributes. Its control elements, followed by its set device buttons, become the form's
 * children. The formatted children are then scanned for variable-reference attributes to produce
 * two counts: distinct variables and total references. If the screen has transitions by variable,
 * a reference to its transitions group is added as well. The screen's instance id and its
 * transitions-group id both come from the shared entities manager, so those entries must exist
 * before MakeFormattedObject runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    internal class ScreenFormatter : IObjectFormatter<IGraphicScreen>
    {
        private readonly AttributeFormatter _attributeFormatter;
        private readonly IIdGenerator _idGenerator;
        private readonly IVisualizationTypesRepository _visualizationTypesRepository;
        private readonly CommonVisualizationEntitiesManager _variableManager;
        /// <summary>
        /// When true, control elements are written in reverse of the order in
        /// screen.ControlElements.
        /// </summary>
        private readonly bool _isDirectZOrder;

        private readonly ControlFormatter _controlsFormatter;
        private readonly DeviceButtonsFormatter _deviceButtonsFormatter;

        public ScreenFormatter(AttributeFormatter attributeFormatter, IIdGenerator idGenerator,
            IVisualizationTypesRepository visualizationTypesRepository, CommonVisualizationEntitiesManager variableManager, bool isDirectZOrder = false)
        {
            _attributeFormatter = attributeFormatter ?? throw new ArgumentNullException(nameof(attributeFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _visualizationTypesRepository =
                visualizationTypesRepository ?? throw new ArgumentNullException(nameof(visualizationTypesRepository));
            _variableManager = variableManager ?? throw new ArgumentNullException(nameof(variableManager));
            _isDirectZOrder = isDirectZOrder;

            // The control and device-button formatters are created here from the same attribute
            // formatter, id generator and type repository. All child objects therefore draw ids
            // from the same generator as the form.
            _controlsFormatter = new ControlFormatter(_attributeFormatter, _idGenerator, visualizationTypesRepository);
            _deviceButtonsFormatter = new DeviceButtonsFormatter(_attributeFormatter, _idGenerator, visualizationTypesRepository);
        }

        public FormatObject MakeFormattedObject(IGraphicScreen screen)
        {
            // Each screen property becomes one attribute, resolved against the VisualEditorModel
            // type with the default formatter type. Count and transition attributes are appended
            // after these.
            var attributes = screen.Properties.Select(p=>_attributeFormatter.MakeFormattedAttribute(p, VisualEditorModelTypeName, FormatterType.Default)).ToList();

            var controls = screen.ControlElements.Select(_controlsFormatter.MakeFormattedObject).ToList();

            // The reversal happens before buttons are appended. Device buttons keep their original
            // order at the end either way.
            if (_isDirectZOrder)
            {
                controls.Reverse();
            }

            // Buttons marked IsNotSet are skipped entirely. This lazy query runs once, when
            // AddRange consumes it.
            var buttons = screen.DeviceButtons
                .Where(b=>!b.IsNotSet)
                .Select(_deviceButtonsFormatter.MakeFormattedObject);
            controls.AddRange(buttons);//buttons will be after normal elements

            // Only adds the reference when the screen has transitions by variable; the manager must already
            // hold a transition id for this screen, so the transitions group has to be formatted
            // before the screens.
            void AddTransitionsAttributeIfTransitionsCreated(IGraphicScreen @do, List<FormatAttribute> screenAttrs)
            {
                if (!@do.Transitions.OfType<ITransitionByVariable>().Any())
                {
                    return;//transition not created
                }
                
                var transitionId = _variableManager.GetTransitionForScreen(@do.Id);
                var attr = new FormatAttribute(TransitionsByVariablesId,AttributeFormatter.VidRefernceType, BitConverter.GetBytes(transitionId));
                screenAttrs.Add(attr);
            }
            

            var byteValue = AttributeFormatter.ValueTypeAndAttributeToSingleByte(AttributeFormatter.ConstantValueAttributeType,
                AttributeFormatter.GetValueTypeBinary(typeof(ushort)));
            
            // References are collected from controls and buttons, including nested children. They
            // are materialized once so the list can be both counted and de-duplicated.
            var allReferences = SelectAllVariableReferences(controls).ToList();

            // Example: three reference attributes whose first two value bytes decode to 4, 4 and 7
            // give a variables count of 2 and a references count of 3.
            var variablesCount = ScreenVariablesCount(allReferences);
            var variablesCntAttribute = new FormatAttribute(AllVariablesCountId,
                byteValue,
                BitConverter.GetBytes(variablesCount));
            var variableReferencesCntAttribute = new FormatAttribute(AllVariableReferncesId,
                byteValue, BitConverter.GetBytes((ushort)allReferences.Count));
            // Attribute order: property attributes, then the variables count, then the references
            // count, then the optional transitions reference.
            attributes.Add(variablesCntAttribute);
            attributes.Add(variableReferencesCntAttribute);
            AddTransitionsAttributeIfTransitionsCreated(screen, attributes);

            // The screen object's instance id is the manager's screen id, not a generator id. This
            // is the same lookup used for the start screen and for transition targets.
            var screenId = _variableManager.GetScreenId(screen.Id);

            // The form wrapper has no attributes and takes a fresh generator id. The screen
            // object's only child is this form.
            var homeScreen = BuildForm(controls);

            return new FormatObject(new List<FormatObject> { homeScreen }, attributes,
                _visualizationTypesRepository.GetObjectTypeId(VisualEditorModelTypeName), screenId);
        }

        private FormatObject BuildForm(List<FormatObject> formChildFormatObjects)
        {
            var homeForm = new FormatObject(formChildFormatObjects, new List<FormatAttribute>(),
                _visualizationTypesRepository.GetObjectTypeId("Form"), _idGenerator.GetNextId());
            return homeForm;
        }

        private IEnumerable<FormatAttribute> SelectAllVariableReferences(IEnumerable<FormatObject> formattedScreens)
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
            return attributes;
        }

        private ushort ScreenVariablesCount(IEnumerable<FormatAttribute> variableReferences)
        {
            // Each reference is decoded from the first two bytes of its value. A value shorter
            // than two bytes makes ToUInt16 throw. The cast keeps only the low 16 bits in an
            // unchecked context.
            return
                (ushort)variableReferences.Select(a => BitConverter.ToUInt16(a.Value.ToArray(), 0)).Distinct().Count();
        }

        private const string VisualEditorModelTypeName = "VisualEditorModel";
        private const byte AllVariablesCountId = 11;
        private const byte AllVariableReferncesId = 12;
        private const byte TransitionsByVariablesId = 13;
    }
}
