/*
 * Connects the visualization editor to its host. Initialize wires the host, the event aggregator
 * and the main frame to JSON options, data proxies, a drag-and-drop tree view and a
 * screens-manager presenter and view, then docks that view on the left with a command that toggles
 * it. Most later calls (loading, saving, compiling, size queries) delegate to the screens-manager
 * view built there, so Initialize must run first. Each load or save path picks a processor from
 * the device family's container version: below 2 uses symbol processors, 2 uses the graphic
 * processor, and any other value throws NotSupportedException.
 */
using System;
using CommandProcessor;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ProgramRelayFbd.Messages;
using VisualizationContext.Messages;
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Helper;
using ElreVio.Visualization.Infrastructure;
using ElreVio.Visualization.Infrastructure.Details.Serialization;
using ElreVio.Visualization.Infrastructure.Adapters;
using ElreVio.Visualization.Infrastructure.Adapters.ContainersVer2;
using ElreVio.Visualization.Infrastructure.Adapters.JsonConverters;
using ElreVio.Visualization.Managers;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Presenters.ContainersVer2;
using ElreVio.Visualization.Presenters.Series200;
using ElreVio.Visualization.Proxies;
using ElreVio.Visualization.Views;
using VisualizationTreeView = ElreVio.Visualization.Views.VisualizationTreeView;
using JsonConverters_ImageConverter = ElreVio.Visualization.Infrastructure.Adapters.JsonConverters.ImageConverter;

namespace ElreVio.Visualization
{
    [Serializable]
    public sealed class VisualizationAdapter : IModuleVisualization, IVisualizationFacade, IDisposable
    {
        /// <summary>
        /// Reapplied in OnScrManagerCmdClick each time the panel is shown again. The height of 0 in
        /// the sizes built from it leaves the vertical extent to the dock layout.
        /// </summary>
        private const int WidthManagerScreensPanel = 300; //ширина панели менеджера экранов
        /// <summary>
        /// Excluded from runtime serialization of the adapter, unlike the other instance fields.
        /// </summary>
        [NonSerialized]
        private ScreensManagerView _managerView;
        /// <summary>
        /// Created in Initialize from the host's source data and device description, and null
        /// before that.
        /// </summary>
        private VisualDataProxy _visualData;
        private IHostContract _host;
        /// <summary>
        /// Filled by CreateScreensManagerPanel and handed out by GetCommands.
        /// </summary>
        private readonly List<NCommand> _panelCommands;
        private TransitionVariableReferenceFactory _transitionVariableReferenceFactory;
        private VisualizationModuleProxy _visualizationModuleProxy;
        private VisualizationTreeView _visualizationTreeView;
        private JsonSerializerOptions _serializerOptions;
        private IScreensManagerPresenter _screensManagerPresenter;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Only the command list is created here; every other field waits for Initialize.
        /// </summary>
        public VisualizationAdapter()
        {
            _panelCommands = new List<NCommand>();
        }

        /// <summary>
        /// Задает круг полномочий узла
        /// </summary>
        public IHostContract Host => _host;

        public VisualDataProxy VisualData => _visualData;

        /// <summary>
        /// The first read creates the factory, and later reads return that same instance.
        /// </summary>
        public TransitionVariableReferenceFactory TransitionVariableReferenceFactory =>
            _transitionVariableReferenceFactory ?? (_transitionVariableReferenceFactory = new TransitionVariableReferenceFactory());

        /// <summary>
        /// Needs Initialize to have created _managerView.
        /// </summary>
        public IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions()
        {
            return _managerView.GetTreeNodeDescriptions();
        }

        #region Реализация контракта IModuleVisualization

        /// <summary>
        /// Установить взаимодействие
        /// </summary>
        public void Initialize(IMainFrameFacade mainFrameFacade, IHostContract host, IEventAggregator eventAggregator)
        {
            _host = host;
            // JsonSerializerOptions uses the first converter in Converters that can handle a type,
            // so the order of this list matters. These options are used only by the JSON paths for
            // container versions below 2.
            _serializerOptions = new JsonSerializerOptions
            {
                WriteIndented = true,
                Converters =
                {
                    new JsonConverters_ImageConverter(),
                    new ObjectToInferredTypesConverter(),
                    new TransitionConditionConverter(),
                    new ElementConverter(),
                    new ElementPropertyConverter(),
                    new PrimitiveConverter()
                }
            };
            _visualData = new VisualDataProxy(host.GetSourceData(), host.GetDeviceDescription());
            _visualizationModuleProxy = new VisualizationModuleProxy(host.GetDeviceDescription());
            _eventAggregator = eventAggregator;
            ScreensManagerPresenterFactory screensManagerPresenterFactory = new ScreensManagerPresenterFactory(host, this);
            // CreateTreePresenter reads _host and, for version 2, _visualizationModuleProxy, so
            // both must already be assigned above.
            VisualizationTreeView visualizationTreeView = new VisualizationTreeView(CreateTreePresenter(new ExtractDropInfoService()));

            // Tree set up for moving items by drag and drop, with multiple selection, filling its
            // panel.
            visualizationTreeView.StrokeInfo.Draw = false;
            visualizationTreeView.AllowDrop = true;
            visualizationTreeView.ShowDragDropHints = true;
            visualizationTreeView.EnableDragDropAutoScroll = true;
            visualizationTreeView.ItemDragDropMode = ItemDragDropMode.Move;
            visualizationTreeView.Dock = DockStyle.Fill;
            visualizationTreeView.SelectionMode = ItemSelectionMode.Multiple;
            _visualizationTreeView = visualizationTreeView;
            // The factory received the host and this adapter, and now gets the configured tree,
            // the module proxy and the aggregator.
            _screensManagerPresenter = screensManagerPresenterFactory.Create(_visualizationTreeView, _visualizationModuleProxy, eventAggregator);
            _managerView = new ScreensManagerView(_screensManagerPresenter) { Dock = DockStyle.Fill };
            mainFrameFacade.AddDockPanel(CreateScreensManagerPanel(_managerView, mainFrameFacade), DockStyle.Left);
            // An empty collection registered only for its update callback: whenever the command
            // manager runs it, every update action from the presenter is invoked.
            CommandCollection commandCollection = new CommandCollection(false);
            CommandManager commandManager = _host.GetCommandManager();
            commandManager.AddCollection(commandCollection, (_) =>
            {
                foreach (var updateAction in _screensManagerPresenter.GetUpdateCommandActions()) updateAction();
            });
            // Removes that collection again when the tree view is disposed, so the callback no
            // longer reaches the presenter.
            _visualizationTreeView.Disposed += (_, _) => { commandManager.RemoveCollection(commandCollection); };
            _visualizationTreeView.MouseDown += (_, args) =>
            {
                // The mouse Y coordinate is turned into the visible node at that height before the
                // presenter sees the click.
                _screensManagerPresenter.OnTreeNodeMouseDown(_visualizationTreeView.VisibleNodeFromY(args.Y), args);
            };
            _visualizationTreeView.ItemNotify += (_, data) => { _screensManagerPresenter.OnTreeViewItemNotify(data); };
            _visualizationTreeView.ItemDrag += (_, args) => { _screensManagerPresenter.OnTreeNodeItemDrag(_visualizationTreeView.VisibleNodeFromY(args.MousePosition.Y), args); };
            _visualizationTreeView.ItemDragDroping += (_, args) => { _screensManagerPresenter.OnTreeViewItemDragDroping(args); };
            // Resizing and a change in the vertical scroll bar's visibility both re-lay out the
            // help label.
            _visualizationTreeView.Resize += (_, _) => { _screensManagerPresenter.CorrectHelpLabelLayout(); };
            _visualizationTreeView.BackColorChanged += (_, _) => { _screensManagerPresenter.OnTreeViewBackColorChanged(); };
            _visualizationTreeView.KeyDown += (_, args) => { _screensManagerPresenter.OnTreeViewKeyDown(args); };
            _visualizationTreeView.VScrollBar.VisibleChanged += (_, _) =>
            {
                _screensManagerPresenter.CorrectHelpLabelLayout();
            };
        }

        /// <summary>
        /// The data is always reset; the default page is shown only when firstScreenEdit is true.
        /// </summary>
        public void InitializeScreensManager(bool firstScreenEdit = false)
        {
            _managerView.ResetData();
            if (firstScreenEdit)
            {
                _managerView.ShowDefaultPage();
            }
        }

        /// <summary>
        /// Accepts exactly 1 or 2, unlike the save and load switches, which take any value below 2.
        /// A version of 0 therefore throws here during Initialize.
        /// </summary>
        private IVisualizationTreePresenter CreateTreePresenter(IExtractDropInfoService extractDropInfoService)
        {
            IVisualizationTreePresenter result;
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case 1:
                    {
                        result = new Presenters.Series200.VisualizationTreePresenter(extractDropInfoService);
                    }
                    break;

                case 2:
                    {
                        result = new Presenters.ContainersVer2.VisualizationTreePresenter(_visualizationModuleProxy, extractDropInfoService);
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }
            return result;
        }

        /// <summary>
        /// Builds a left dock panel 300 wide that cannot be dragged or floated, and registers a
        /// toggle command for it.
        /// </summary>
        private NDockingPanel CreateScreensManagerPanel(Control content, IMainFrameFacade mainFrameFacade)
        {
            NDockingPanel panel = new NDockingPanel
            {
                TabInfo =
                {
                    AutoHideSize = new Size(WidthManagerScreensPanel,0)
                },
                SizeInfo =
                {
                    PrefferedSize = new Size(WidthManagerScreensPanel,0)
                }
            };
            panel.Permissions.AllowDrag = false;
            panel.Permissions.AllowFloat = false;
            panel.Controls.Add(content);
            panel.Text = Properties.Resources.String23;
            // Unregisters the panel from the main frame when the adapter raises Disposed.
            Disposed += (_, _) =>
            {
                mainFrameFacade.UnregisterDockPanel(panel);
            };
            

            // Starts checked because Initialize docks the panel as soon as it is created.
            NCommand scrManagerCmd = new NCommand
            {
                Checked = true,
                Properties =
                {
                    Text = Properties.Resources.String73
                }
            };
            scrManagerCmd.Click += (_, _) => { OnScrManagerCmdClick(scrManagerCmd, panel, mainFrameFacade); };
            // Keeps the check mark in step with the panel's visibility, so closing the panel by
            // other means unchecks the command.
            scrManagerCmd.QueryUIState += (_, _) => { OnScrManagerPanelState(scrManagerCmd, panel); };
            _panelCommands.Add(scrManagerCmd);
            return panel;
        }

        /// <summary>
        /// Trace: checked true, click, Checked becomes false and the panel closes. On the next
        /// click Checked becomes true, the width is reset to 300 and the panel is docked left
        /// again.
        /// </summary>
        private static void OnScrManagerCmdClick(NCommand command, NDockingPanel panel, IMainFrameFacade mainFrameFacade)
        {
            command.Checked = !command.Checked;
            if (command.Checked)
            {
                panel.SizeInfo.PrefferedSize = new Size(WidthManagerScreensPanel, 0);
                mainFrameFacade.AddDockPanel(panel, DockStyle.Left);
            }
            else
            {
                panel.Close();
            }
        }

        private static void OnScrManagerPanelState(NCommand command, Control panel)
        {
            command.Checked = panel.Visible;
        }

        /// <summary>
        /// Binary save. Versions below 2 write symbols as binary, and version 2 uses the graphic
        /// processor.
        /// </summary>
        public IEnumerable<byte> Serialize()
        {
            ISerializeCommandProcessor serializeCommandSorting;
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case < 2:
                    {
                        serializeCommandSorting = new SerializeSymbolsAsBinaryCommandProcessor();
                    }
                    break;

                case 2:
                    {
                        serializeCommandSorting = new SerializeGraphicCommandProcessor(_visualizationModuleProxy);
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }
            return _managerView.Serialize(serializeCommandSorting);
        }

        /// <summary>
        /// Version 2 uses the same graphic processor as Serialize, so both save paths give the same
        /// output for it. Only versions below 2 emit JSON, using the options from Initialize.
        /// </summary>
        public IEnumerable<byte> SerializeToJson()
        {
            ISerializeCommandProcessor serializeCommandSorting;
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case < 2:
                    {
                        serializeCommandSorting = new SerializeSymbolsAsJsonCommandProcessor(_serializerOptions);
                    }
                    break;

                case 2:
                    {
                        serializeCommandSorting = new SerializeGraphicCommandProcessor(_visualizationModuleProxy);
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }
            return _managerView.Serialize(serializeCommandSorting);
        }

        /// <summary>
        /// For versions below 2 the binary symbol reader is wrapped together with this adapter in
        /// InitializeAfterDeserializationFromBinary. Version 2 uses the graphic processor with the
        /// module proxy, aggregator and host.
        /// </summary>
        public void Deserialize(IEnumerable<byte> data)
        {
            IDeserializeCommandProcessor deserializeCommandSorting;
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case < 2:
                    {
                        deserializeCommandSorting = new InitializeAfterDeserializationFromBinary(new DeserializeSymbolsAsBinaryCommandProcessor(), this);
                    }
                    break;

                case 2:
                    {
                        deserializeCommandSorting = new DeserializeGraphicCommandProcessor(_visualizationModuleProxy, _eventAggregator, _host);
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }
            _managerView.Deserialize(data, deserializeCommandSorting);
        }

        /// <summary>
        /// Mirrors Deserialize, except that for versions below 2 the JSON reader gets the
        /// serializer options and this adapter, and its wrapper also gets the host.
        /// </summary>
        public void DeserializeFromJson(IEnumerable<byte> data)
        {
            IDeserializeCommandProcessor deserializeCommandSorting;
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case < 2:
                    {
                        deserializeCommandSorting = new InitializeAfterDeserializationFromJson(new DeserializeSymbolsAsJsonCommandProcessor(_serializerOptions, this), this, _host);
                    }
                    break;

                case 2:
                    {
                        deserializeCommandSorting = new DeserializeGraphicCommandProcessor(_visualizationModuleProxy, _eventAggregator, _host);
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }
            _managerView.Deserialize(data, deserializeCommandSorting);
        }


        /// <summary>
        /// Building the output is left to the view's AnaliseVisualization, which is given the
        /// builder facade.
        /// </summary>
        public Owen.General.Interfaces.IVisualObject Compiling(Owen.General.Interfaces.IBuilderFacade buildingFacade)
        {
            return _managerView.AnaliseVisualization(buildingFacade);
        }

        /// <summary>
        /// Each call returns a new collection filled with a copy of the panel commands.
        /// </summary>
        public NCommandCollection GetCommands(NDockManager dockManager)
        {
            NCommandCollection collection = new NCommandCollection();
            collection.AddRange(_panelCommands.ToArray());
            return collection;
        }

        /// <summary>
        /// Only references of type BaseVariableRefFromVisualization are checked. If none remain, a
        /// completed task with a null result is returned. Otherwise a task returns the invalid
        /// ones: with three references of which one is visual, one reference is checked. The task
        /// returns the deferred Where query, so IsValid runs when the result is enumerated. The
        /// token only affects whether the task starts.
        /// </summary>
        public Task<IEnumerable<BaseReferenceToVariableDescriptor>> CheckVariableReferences(IEnumerable<BaseReferenceToVariableDescriptor> references, CancellationToken cancellationToken)
        {
            var visualReferences = references.OfType<BaseVariableRefFromVisualization>().ToList();
            if (visualReferences.Count == 0) // Чтобы не переключаться на другой тред если нет ссылок
                return Task.FromResult<IEnumerable<BaseReferenceToVariableDescriptor>>(null);
            return Task.Factory.StartNew<IEnumerable<BaseReferenceToVariableDescriptor>>(() => visualReferences.Where(item => !item.IsValid(this)), cancellationToken);
        }

        /// <summary>
        /// Both byte collections are passed straight through to the view.
        /// </summary>
        public int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
        {
            return _managerView.GetAllocatedSize(visualizationData, constantData);
        }
        #endregion

        #region Члены IDisposable

        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool disposed;
        internal event EventHandler Disposed;
        void FireDisposed()
        {
            // Copying the event to a local means the null check and the call see the same delegate
            // list.
            var handler = Disposed;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The view is disposed first, then Disposed is raised, which unregisters the dock panel.
        /// The flag is set only after both steps.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            _managerView.Dispose();
            FireDisposed();

            disposed = true;
        }

        #endregion
    }
}
