/*
 * Converts editor content (groups of screens, standalone screens, or loose controls) to JSON text
 * and back, and on load rejects text whose visualization type differs from the current
 * descriptor's. Saving flattens the screen tree into separate arrays of groups, screens, controls,
 * device buttons and transitions, with controls and buttons tagged by a "group.screen" name.
 * Loading creates and registers screens in a ScreenNamesMapper first, and only then builds
 * controls, buttons and transitions, which look screens up by name through that mapper. Property
 * values pass through the type converter in both directions. Every type name embedded in the JSON
 * is checked against an allow-list by the nested binder.
 */
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.Editors.Graphic.DeviceButtons;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Factories;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Persistency.Converters;
using ElreVio.LibraryGraphDisplay.Persistency.Transitions;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;
using ElreVio.LibraryGraphDisplay.Tree.Models;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.LibraryGraphDisplay.Persistency
{
    /// <summary>
    /// Holds no per-call state beyond its injected services, so one instance can serialize and
    /// deserialize repeatedly; the JSON settings are static and shared by all instances.
    /// </summary>
    class PersistencyModelSerializer : IPersistencyModelSerializer
    {
        public string Serialize(IEnumerable<GroupNode> groupsEnumerable)
        {
            // Materialized once because the groups and their screens are each enumerated several
            // times while the model is built.
            var groups = groupsEnumerable.ToList();
            // Cast throws InvalidCastException when the list is materialized if any group child is
            // not a ScreenNode.
            var screens = groups.SelectMany(g => g.Children).Cast<ScreenNode>().ToList();

            // Only this overload stores group entries and the current theme id, so only
            // DeserializeGroups can restore groups and the theme.
            PersistenceModel model = new PersistenceModel()
            {
                Version = _serializerVersion,
                VisualizationType = _descriptor.ResourceVisualObjects,
                Groups = groups.Select(g => new PersistenceGroup { Name = g.Title }).ToArray(),
                Screens = screens.Select(s => ToPersistenceScreen(s.ScreenModel, groupName: s.Parent?.Title)).ToArray(),
                Controls = SelectPersistanceControls(screens).ToArray(),
                DeviceButtons = SelectPersistanceDeviceButtons(screens).ToArray(),
                Transitions = _transitionsSerializer.Serialize(screens.Select(s => s.ScreenModel), _typeConverter).ToArray(),
                GlobalThemeId = _themeManager.CurrentTheme?.Id,
            };
            return SerializeModel(model);
        }

        /// <summary>
        /// Saves screens without group entries or theme; each screen still records its parent's
        /// title in GroupName.
        /// </summary>
        public string Serialize(IEnumerable<ScreenNode> screensEnumerable)
        {
            var screens = screensEnumerable.ToList();

            PersistenceModel model = new PersistenceModel()
            {
                Version = _serializerVersion,
                VisualizationType = _descriptor.ResourceVisualObjects,
                Screens = screens.Select(s => ToPersistenceScreen(s.ScreenModel, groupName: s.Parent?.Title)).ToArray(),
                Controls = SelectPersistanceControls(screens).ToArray(),
                DeviceButtons = SelectPersistanceDeviceButtons(screens).ToArray(),
                Transitions = _transitionsSerializer.Serialize(screens.Select(s => s.ScreenModel), _typeConverter).ToArray(),
            };
            return SerializeModel(model);
        }

        /// <summary>
        /// Controls saved this way carry the default empty ScreenName, because they are not tied to
        /// a screen.
        /// </summary>
        public string Serialize(IEnumerable<ControlModel> controls)
        {
            PersistenceModel model = new PersistenceModel()
            {
                Version = _serializerVersion,
                VisualizationType = _descriptor.ResourceVisualObjects,
                Controls = controls.Select(c => ToPersistenceControl(c)).ToArray(),
            };
            return SerializeModel(model);
        }

        public IEnumerable<ControlModel> DeserializeControls(string data)
        {
            try
            {
                // Publishing stays frozen while controls are created, and the finally block
                // unfreezes it even when the type check or JSON reading throws.
                _host.FreezeEventPublishing();
                var model = Deserialize<PersistenceModel>(data);
                if (model.VisualizationType != _descriptor.ResourceVisualObjects)
                    throw new ArgumentException(Resources.ErrorPasteControlFromAnotherProjectType);

                // ToList forces every control to be created inside the try block; a lazy Select
                // would run only after the finally had already unfrozen publishing.
                return model.Controls.Select(c => CreateModel(c, new ScreenNamesMapper(SimpleIoc.Default.GetInstance<IVisualizationRoot>().Screens))).ToList();
            }
            finally
            { 
                _host.UnfreezeEventPublishing();
            }      
        }

        /// <summary>
        /// Unlike the controls and groups paths, this path does not freeze event publishing, and
        /// the returned screens have no parent group.
        /// </summary>
        public IEnumerable<ScreenNode> DeserializeScreens(string data)
        {
            var model = Deserialize<PersistenceModel>(data);
            if (model.VisualizationType != _descriptor.ResourceVisualObjects)
                throw new ScreenTypeMismatchException(Resources.ErrorPasteScreenFromAnotherProjectType);

            var screens = SimpleIoc.Default.GetInstance<IVisualizationRoot>().Screens;
            ScreenNamesMapper fullNameToScreen = new ScreenNamesMapper(screens);

            // Screens must be created, and so registered in the mapper, before InitializeScreens,
            // because controls and transitions resolve screen names through it.
            List<ScreenNode> deserializedScreens = model.Screens.Select(s => CreateScreen(s, fullNameToScreen)).ToList();

            InitializeScreens(model, fullNameToScreen);

            return deserializedScreens;
        }

        public IEnumerable<GroupNode> DeserializeGroups(string data)
        {
            // An id that matches no available style keeps the current theme rather than clearing
            // it.
            void TryApplySavedStyle(PersistenceModel model)
            {
                if (model.GlobalThemeId != null)
                {
                    _themeManager.CurrentTheme = _themeManager.AvailableStyles.FirstOrDefault(s => s.Id == model.GlobalThemeId) ?? _themeManager.CurrentTheme;
                }
            }

            try
            {
                _host.FreezeEventPublishing();

                var model = Deserialize<PersistenceModel>(data);
                if (model.VisualizationType != _descriptor.ResourceVisualObjects)
                    throw new ScreenTypeMismatchException(Resources.ErrorPasteScreenFromAnotherProjectType);

                TryApplySavedStyle(model);

                var groups = model.Groups.Select(g => new GroupNode(g.Name, _messenger)).ToList();

                var screens = SimpleIoc.Default.GetInstance<IVisualizationRoot>().Screens;
                ScreenNamesMapper fullNameToScreen = new ScreenNamesMapper(screens);

                // Screens are matched to groups by title; with duplicate titles the first group
                // wins, and a screen whose group is not found is created without a parent,
                // registered in the mapper, but not reachable from the returned groups.
                model.Screens.ToList().ForEach(s => CreateScreen(s, fullNameToScreen, groups.FirstOrDefault(g => g.Title == s.GroupName)));
                InitializeScreens(model, fullNameToScreen);

                return groups;
            }
            finally 
            {
                _host.UnfreezeEventPublishing();
            }
        }

        /// <summary>
        /// Controls, then device buttons, then transitions; a null DeviceButtons array is skipped
        /// rather than failing in GroupBy.
        /// </summary>
        private void InitializeScreens(PersistenceModel model, ScreenNamesMapper fullNameToScreen)
        {
            InitializeScreensControls(CreateControlsForScreens(model.Controls, fullNameToScreen), fullNameToScreen);
            if (model.DeviceButtons != null)
                InitializeScreensButtons(CreateButtonsForScreens(model.DeviceButtons, fullNameToScreen), fullNameToScreen);
            InitializeTransitions(model, fullNameToScreen);
        }

        private void InitializeTransitions(PersistenceModel model, ScreenNamesMapper fullNameToScreen)
        {
            // A model without transitions is treated as having none.
            var persistedTransitions = _transitionsSerializer.Deserialize(model.Transitions ?? Enumerable.Empty<PersistenceTransition>(), _typeConverter, fullNameToScreen);
            // Every deserialized transition must be a TransitionByVariable or Cast throws;
            // transitions bound to the EmptyVariable singleton are dropped rather than added to
            // the repository.
            persistedTransitions.Cast<TransitionByVariable>().Where(t => t.Variable != EmptyVariable.Instance).ToList().ForEach(t => _transitionsRepository.Add(t));
        }

        private static void InitializeScreensControls(IDictionary<string, IEnumerable<ControlModel>> controls, ScreenNamesMapper fullNameToScreen)
        {
            // Replaces each named screen's whole ControlElements collection with the deferred
            // sequence built in CreateControlsForScreens.
            foreach (var screenName in controls.Keys)
                fullNameToScreen.GetScreenByFullName(screenName).ControlElements = controls[screenName];
        }

        private static void InitializeScreensButtons(IDictionary<string, IEnumerable<IDeviceButton>> buttons, ScreenNamesMapper fullNameToScreen)
        {
            // Keeps the screen's existing button objects and copies only properties, matching on
            // both Title (culture-sensitive) and IdOnDevice; saved buttons with no counterpart are
            // ignored, and unmatched current buttons keep their properties.
            void InitializeButtons(IEnumerable<IDeviceButton> currentButtons, IEnumerable<IDeviceButton> savedButtons)
            {
                foreach (var button in currentButtons)
                {
                    var buttonToLoad = savedButtons.FirstOrDefault(e => e.Title.Equals(button.Title, StringComparison.CurrentCulture) && e.IdOnDevice == button.IdOnDevice);
                    if (buttonToLoad != null)
                    {
                        button.Properties = buttonToLoad.Properties;
                    }
                }
            }

            foreach (var screenName in buttons.Keys)
            {
                var screen = fullNameToScreen.GetScreenByFullName(screenName);
                // ToList creates the saved buttons once; otherwise the lazy sequence would rebuild
                // them on every FirstOrDefault inside the loop.
                InitializeButtons(screen.DeviceButtons, buttons[screenName].ToList());
            }
        }

        private ScreenNode CreateScreen(PersistenceScreen persistenceScreen, ScreenNamesMapper fullNameToScreen, GroupNode parent = null)
        {
            var screen = _screenFactory.CreateScreenModel(persistenceScreen.Name, null);

            // The editor receives this serializer, so it can use the same serialization when
            // needed.
            var editor = new Editor(screen, _host, _manager, this);

            ScreenNode screenNode = new ScreenNode(screen.Title, screen, _messenger, editor);

            if (parent != null)
                parent.AddChild(screenNode);

            // Leading dots are stripped, so a name saved as ".Main" is registered as "Main".
            var fullName = persistenceScreen.FullName.TrimStart('.');
            fullNameToScreen.AddScreenFromDeserialization(fullName, screen);

            return screenNode;
        }
       
        /// <summary>
        /// The dictionary values are lazy Selects, so CreateModel runs each time a screen's
        /// sequence is enumerated, not when this method returns.
        /// </summary>
        private IDictionary<string, IEnumerable<ControlModel>> CreateControlsForScreens(IEnumerable<PersistenceControl> controls, ScreenNamesMapper fullNameToScreen)
        {
            return controls
                .GroupBy(c => c.ScreenName, c => c)
                .ToDictionary
                    (c => c.Key, c => c.Select(a => CreateModel(a, fullNameToScreen)));
        }

        private IDictionary<string, IEnumerable<IDeviceButton>> CreateButtonsForScreens(IEnumerable<PersistenceDeviceButton> buttons, ScreenNamesMapper fullNameToScreen)
        {
            return buttons
                .GroupBy(b => b.ScreenName, b => b)
                .ToDictionary
                    (b => b.Key, b => b.Select(c => CreateDeviceButton(c, fullNameToScreen)));
        }

        private T Deserialize<T>(string data) =>
            JsonConvert.DeserializeObject<T>(data, _serializationSettings);

        private string SerializeModel<T>(T model) =>
            JsonConvert.SerializeObject(model, _serializationSettings);


        private IEnumerable<PersistenceControl> SelectPersistanceControls(IEnumerable<ScreenNode> screens)
        {
            return screens
                .Select(s => new { title = s.Parent?.Title + "." + s.Title, controls = s.ScreenModel.ControlElements })
                .SelectMany(s => s.controls.Select(c => ToPersistenceControl((ControlModel)c, s.title)));
        }

        private IEnumerable<PersistenceDeviceButton> SelectPersistanceDeviceButtons(IEnumerable<ScreenNode> screens)
        {
            // Screens with a null button collection are skipped, and buttons reporting IsNotSet
            // are not saved.
            return screens
            .Select(s => new { title = s.Parent?.Title + "." + s.Title, buttons = s.ScreenModel.DeviceButtons })
            .Where(s => s.buttons != null)
            .SelectMany(s => s.buttons.Where(b => !b.IsNotSet).Select(b => ToPersistenceButton(b, s.title)));
        }

        private ControlModel CreateModel(PersistenceControl persistance, ScreenNamesMapper fullNameToScreen)
        {
            // Single throws if no factory, or more than one, matches the saved type name, so
            // unknown control types fail the whole load.
            var template = _templates.Single(f => f.TypeNameElement == persistance.Type);
            var control = template.CreateElement(_screenFactory.DisplayType());
            SetPropertiesValuesOnControl(control, persistance.Properties, fullNameToScreen);
            return control;
        }

        private IDeviceButton CreateDeviceButton(PersistenceDeviceButton persistance, ScreenNamesMapper fullNameToScreen)
        {
            //Loading images from configuration
            var imagePath = ((this._configuration as GraphicScreenEditorConfiguration)?.DeviceButtons.FirstOrDefault(b => b.Id == persistance.Id))?.ImagePath;
            // The image path comes from configuration, not from the saved data; when the
            // configuration is not a graphic one or lists no button with this id, an empty path is
            // used.
            var control = new DeviceButtonModel(persistance.Id, persistance.Title, imagePath ?? "");
            SetPropertiesValuesOnControl(control, persistance.Properties, fullNameToScreen);
            return control;
        }

        private void SetPropertiesValuesOnControl(ControlModel control, IEnumerable<PersistanceProperty> properties, ScreenNamesMapper fullNameToScreen)
        {
            // Names the control does not expose are skipped through the null-conditional call.
            foreach (var property in properties)
            {
                // Values the converter cannot map back are set as stored with both flags true;
                // convertible values are first turned back into model objects, with screens
                // resolved through the mapper, and set with the first flag false.
                if (!_typeConverter.CanConvertBack(property.Value))
                    control.GetProperty(property.Name)?.SetValue(property.Value, true, true);
                else
                    control.GetProperty(property.Name)?.SetValue(_typeConverter.ConvertToModelType(property.Value, fullNameToScreen), false, true);
            }
        }


        private PersistenceScreen ToPersistenceScreen(IGraphicScreen screen, string groupName)
        {
            return new PersistenceScreen()
            {
                GroupName = groupName ?? "",
                Name = screen.Title,
            };
        }


        private PersistenceControl ToPersistenceControl(ControlModel model, string screenName = "")
        {
            return new PersistenceControl()
            {
                ScreenName = screenName,
                Type = model.Type,
                Properties = model.Properties.Select(p => new PersistanceProperty { Name = p.Name, Value = ConvertValueToSerializable(p.Value) }).ToArray(),
            };
        }

        /// <summary>
        /// The mirror of the CanConvertBack check used on load.
        /// </summary>
        private object ConvertValueToSerializable(object value) =>
            _typeConverter.CanConvert(value) ? _typeConverter.ConvertToPersistanceType(value) : value;

        private PersistenceDeviceButton ToPersistenceButton(IDeviceButton model, string screenName = "")
        {
            return new PersistenceDeviceButton()
            {
                ScreenName = screenName,
                Title = model.Title,
                Id = model.IdOnDevice,
                Properties = model.Properties.Select(p => new PersistanceProperty { Name = p.Name, Value = ConvertValueToSerializable(p.Value) }).ToArray(),
            };
        }

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming the
        /// first null parameter in the order checked below.
        /// </summary>
        public PersistencyModelSerializer(IEnumerable<VisualElementFactory> templates, ScreenEditorModelFactory screenFactory, IDisplayDescriptor descriptor, IPersistenceTypeConverter typeConverter, IHost host, IVariablesReferencesManager manager, ITransitionsRepository transitionsRepository, IThemeManager themeManager, DeviceEditorConfiguration configuration, IMessenger messenger)
        {
            this._templates = templates ?? throw new ArgumentNullException(nameof(templates));
            this._descriptor = descriptor ?? throw new ArgumentNullException(nameof(descriptor));
            this._typeConverter = typeConverter ?? throw new ArgumentNullException(nameof(typeConverter));
            this._host = host ?? throw new ArgumentNullException(nameof(host));
            this._manager = manager ?? throw new ArgumentNullException(nameof(manager));
            this._transitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));
            this._themeManager = themeManager ?? throw new ArgumentNullException(nameof(themeManager));
            this._configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            this._messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
            this._screenFactory = screenFactory ?? throw new ArgumentNullException(nameof(screenFactory));
        }

        /// <summary>
        /// Written into every saved model; the loading methods here compare only VisualizationType,
        /// not this version.
        /// </summary>
        const string _serializerVersion = "1.0.0";
        readonly IDisplayDescriptor _descriptor;
        readonly IEnumerable<VisualElementFactory> _templates;
        readonly ScreenEditorModelFactory _screenFactory;
        /// <summary>
        /// Created inline rather than injected, so transitions always use this fixed serializer
        /// together with the injected type converter.
        /// </summary>
        readonly PersistencyTransitionsSerializer _transitionsSerializer = new PersistencyTransitionsSerializer();
        readonly IPersistenceTypeConverter _typeConverter;
        readonly IMessenger _messenger;
        readonly IVariablesReferencesManager _manager;
        readonly ITransitionsRepository _transitionsRepository;
        readonly IThemeManager _themeManager;
        readonly DeviceEditorConfiguration _configuration;
        readonly IHost _host;

        /// <summary>
        /// TypeNameHandling.All writes a $type for every object so polymorphic property values
        /// restore to their exact types; the binder then screens each of those names on read.
        /// </summary>
        static JsonSerializerSettings _serializationSettings = new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.All, SerializationBinder = new PersistenceTypesBinder() };

        private sealed class PersistenceTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The base binder resolves the assembly and type first; the allow-list check runs
                // on the resolved Type, and rejection aborts the whole deserialization.
                var type = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                    throw new JsonSerializationException($"Type '{typeName}' is not allowed in persisted data.");
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type, so ElreVio.X[] is allowed exactly when
                // ElreVio.X is.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                // All generic arguments must pass before the generic definition itself is
                // considered: List<ElreVio.X> passes, Dictionary<string, System.IO.FileInfo> fails
                // on FileInfo.
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                    return false;
                // Any value type passes regardless of namespace, since IsValueType covers every
                // struct and enum.
                if (type.IsPrimitive || type.IsEnum || type.IsValueType || type == typeof(string))
                    return true;
                // For a generic, the namespace of its definition is used, because a closed generic
                // type such as List<int> reports the definition's namespace anyway and the
                // definition is what must be listed.
                var ns = (type.IsGenericType ? type.GetGenericTypeDefinition() : type).Namespace ?? "";
                // Ordinal prefix match accepts the ElreVio namespace and every namespace under it,
                // while the two collection namespaces must match exactly.
                return ns.StartsWith("ElreVio", StringComparison.Ordinal)
                    || ns == "System.Collections.Generic"
                    || ns == "System.Collections.ObjectModel";
            }
        }
    }
}
