/*
 * Presents one I/O module in the device tree. It exposes the module's slot number and status
 * variable name to a bound view and builds the move-up, move-down and remove context commands.
 * Moving swaps slot numbers with the sibling module that holds the target slot. Removing shifts
 * every following sibling down by one. After either change the tree nodes are re-sorted, and the
 * titles of the diagram elements linked to each affected module are rewritten with their new slot.
 * Subscriptions to the model and the parent node collection are made in the constructor and
 * released by Dispose.
 */
using MVP;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Owen.ExternalInterfaces;
using ElreVio.DeviceModules.Models;

namespace ElreVio.DeviceModules.Presenters
{
    /// <summary>
    /// Презентер для модуля МВ110-24.ДН.
    /// </summary>
    public sealed class DeviceModulePresenter : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Уведомлеят об изменении привязки к слоту
        /// </summary>
        public event Action<object, uint> SlotNumberChanging;

        /// <summary>
        /// Raised whenever the host's module container node collection changes, so the view can
        /// rebuild its list of slot choices.
        /// </summary>
        public event EventHandler SlotNumberItemCollectionChanged;

        /// <summary>
        /// Возвращает имя сигнала, к которому привязан входной дискретный сигнал.
        /// </summary>
        public string StatusVariableName
        {
            get
            {
                if (_model.StatusVariableDescriptor != null)
                {
                    return _model.StatusVariableDescriptor.NameVariable;
                }
                return string.Empty;

            }
        }

        /// <summary>
        /// Получает или задает привязанный порядковый номер слота.
        /// </summary>
        public uint SlotNumber
        {
            get { return _model.SlotNumber; }
            // SlotNumberChanging receives the new value before the model changes. The model then
            // raises SlotNumberChanged, which calls OnPropertyChanged through
            // OnModelSlotNumberChanged, so SlotNumber change notification fires twice per real
            // change. Assigning the current value does nothing.
            set
            {
                if (_model.SlotNumber == value)
                {
                    return;
                }

                var slotNumberChanging = SlotNumberChanging;
                if (slotNumberChanging != null)
                {
                    slotNumberChanging(this, value);
                }

                _model.SlotNumber = value;
                OnPropertyChanged(() => SlotNumber);
            }
        }

        internal DeviceModuleModel Model { get { return _model; } }

        private readonly IDeviceModuleHost _host;
        private readonly DeviceModuleModel _model;

        /// <summary>
        /// Both handlers added here are removed in Dispose; without that call the model and the
        /// node collection keep this presenter alive.
        /// </summary>
        internal DeviceModulePresenter(DeviceModuleModel model, IDeviceModuleHost host)
        {
            _model = model;
            _host = host;
            _model.SlotNumberChanged += OnModelSlotNumberChanged;
            host.GetDeviceModuleContainer().GetTreeNode().Nodes.Changed += OnNodesChanged;
        }

        private void OnNodesChanged(object sender, EventArgs eventArgs)
        {
            FireSlotNumberItemCollectionChanged();
        }

        private void OnModelSlotNumberChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => SlotNumber);
        }

        /// <summary>
        /// Runs lazily: the items and the final SlotNumber notification happen only as the caller
        /// enumerates, and the notification only after the last item.
        /// </summary>
        internal IEnumerable<NListBoxItem> GetSlotNumberItemCollection()
        {
            foreach (var item in GetSlotNumbers().Select(item => new NListBoxItem() { Text = item.ToString(), Tag = item }))
            {
                yield return item;
            }
            OnPropertyChanged(() => SlotNumber);
        }

        private IEnumerable<uint> GetSlotNumbers()
        {
            // Yields 1 up to the current node count, for example 1, 2, 3 for three nodes, and
            // nothing when the container is empty.
            var nodeCount = _host.GetDeviceModuleContainer().GetTreeNode().Nodes.Count;

            for (uint i = 1; i <= nodeCount; i++)
            {
                yield return i;
            }
        }

        private void FireSlotNumberItemCollectionChanged()
        {
            var handler = SlotNumberItemCollectionChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Получает текст заголовка узла дерева.
        /// </summary>
        /// <returns>Строка.</returns>
        internal string GetTreeNodeTitle()
        {
            // A module without a hardware code cannot be titled. A code with no matching
            // description, compared ignoring case, makes First throw.
            var hardwareId = _model.HardwareDev;
            if (string.IsNullOrEmpty(hardwareId))
            {
                throw new InvalidOperationException();
            }
            var deviceDescription = _host.GetModuleDescriptions().First(item => string.Equals(item.Dev, hardwareId, StringComparison.OrdinalIgnoreCase));
            // The stored slot is shown one higher, so slot 0 is titled as 1.
            return string.Format(Properties.Resources.RootNodeText, deviceDescription.Name, _model.SlotNumber + 1);
        }

        /// <summary>
        /// Each command is created only as the sequence is enumerated, and its Click handler reads
        /// the model's slot at click time. Move up from slot 0 computes -1 and does nothing; move
        /// down from slot 2 among three siblings computes 3, which is not below the count, and does
        /// nothing.
        /// </summary>
        internal IEnumerable<NCommand> GetBaseContextMenuCommands(TreeNodeEx treeNode)
        {
            NCommand command = new NCommand(new NCommandProperties() { Text = Properties.Resources.MoveUp });
            command.Properties.ImageInfo.Image = Properties.Resources.ArrowUp;
            command.Click += (sender, args) =>
            {
                var item = (int)_model.SlotNumber - 1;
                if (item < 0)
                {
                    return;
                }
                SetSlotNumber(treeNode, item);
            };
            yield return command;

            command = new NCommand(new NCommandProperties() { Text = Properties.Resources.MoveDown });
            command.Properties.ImageInfo.Image = Properties.Resources.ArrowDown;
            command.Click += (sender, args) =>
            {
                var item = (int)_model.SlotNumber + 1;
                if (item >= ((NTreeNode)treeNode.Parent).Nodes.Count)
                {
                    return;
                }
                SetSlotNumber(treeNode, item);
            };
            yield return command;

            command = new NCommand(new NCommandProperties() { Text = Properties.Resources.RemoveModule, BeginGroup = true });
            command.Properties.ImageInfo.Image = Owen.ExternalInterfaces.Properties.Resources.remove_device;
            command.Click += (sender, args) =>
            {
                // The wait cursor is disposed when removal ends; only InvalidOperationException is
                // shown to the user, and any other exception propagates from the click.
                using (_host.CreateWaitCursor())
                {
                    try
                    {
                        RemoveModule(treeNode);
                    }
                    catch (InvalidOperationException e)
                    {
                        _host.ShowMessage(e.Message, MessageBoxButtons.OK, OwenSystemImages.Exclamation, null, null);
                    }
                }
            };
            yield return command;
        }

        /// <summary>
        /// Swaps slots with the sibling whose model holds newSlotNumber. For example, moving slot 2
        /// to 1 gives the sibling slot 2 and this model slot 1. The sibling is updated first so the
        /// old value is still available. A sibling whose model is not a DeviceModuleModel makes the
        /// cast throw. With no matching sibling, InvalidOperationException is thrown before
        /// anything changes.
        /// </summary>
        internal void SetSlotNumber(NLightUIItem treeNode, int newSlotNumber)
        {
            var parentNode = (NTreeNode)treeNode.Parent;
            var moduleNodeCollection = parentNode.Nodes.OfType<TreeNodeEx>().ToList();
            var swapItem = moduleNodeCollection.Select(item => (DeviceModuleModel)item.ParamsContainer.GetModelInfo())
                                                         .FirstOrDefault(item => item.SlotNumber == newSlotNumber);

            if (swapItem == null)
            {
                throw new InvalidOperationException();
            }
            swapItem.SlotNumber = _model.SlotNumber;
            _model.SlotNumber = (uint)newSlotNumber;

            foreach (var node in moduleNodeCollection)
            {
                node.ParamsContainer.UpdateTreeNodeText();
            }
            // Node texts are refreshed before sorting, and the element titles of both swapped
            // modules are rewritten after it.
            parentNode.Nodes.Sort(new DeviceModuleComparer(), false);
            UpdateElementTitles(swapItem);
            UpdateElementTitles(_model);
        }

        /// <summary>
        /// A node without an NTreeNode parent is left untouched. Otherwise the host drops the model
        /// first, then every later sibling moves down one slot. For example, removing slot 1 of
        /// slots 0 to 3 turns slots 2 and 3 into 1 and 2. The loop stops at the first node with no
        /// model.
        /// </summary>
        private void RemoveModule(NTreeNode treeNode)
        {
            var parentNode = treeNode.Parent as NTreeNode;
            if (parentNode == null)
            {
                return;
            }
            var moduleContainer = _host;
            moduleContainer.RemoveDeviceModule(_model);
            var nodeCollection = parentNode.Nodes;
            for (int i = nodeCollection.IndexOf(treeNode) + 1; i < nodeCollection.Count; i++)
            {
                var model = (DeviceModuleModel)((TreeNodeEx)nodeCollection[i]).ParamsContainer.GetModelInfo();
                if (model == null)
                {
                    break;
                }
                --model.SlotNumber;
                ((TreeNodeEx)nodeCollection[i]).ParamsContainer.UpdateTreeNodeText();
                UpdateElementTitles(model);
            }

            // The node is removed only after the siblings are renumbered, because the loop starts
            // from this node's index; it is then sorted out and disposed.
            nodeCollection.Remove(treeNode);
            moduleContainer.Sort(nodeCollection);
            treeNode.Dispose();
        }

        private void UpdateElementTitles(IDeviceModuleModelInfo deviceModuleModel)
        {
            // The slot suffix again uses slot plus one. Descriptions are keyed by VariableIndex,
            // so a duplicate index in one description makes ToDictionary throw.
            var title = string.Format(Owen.ExternalInterfaces.Properties.Resources.TitleSlotTemplate, deviceModuleModel.SlotNumber + 1);
            var inputDescriptors = _host.GetModuleDescriptions().First(item => string.Equals(item.Dev, deviceModuleModel.HardwareDev, StringComparison.OrdinalIgnoreCase)).InputDescriptions.ToDictionary(key => key.VariableIndex);

            var outputDescriptors = _host.GetModuleDescriptions().First(item => string.Equals(item.Dev, deviceModuleModel.HardwareDev, StringComparison.OrdinalIgnoreCase)).OutputDescriptions.ToDictionary(key => key.VariableIndex);

            var documents = new List<Nevron.Diagram.NDrawingDocument>();
            // Each linked element's title becomes its descriptor title followed by the slot
            // suffix. An element whose index has no descriptor throws, and titles already set
            // before it keep their new values.
            foreach (var inputElement in GetElements(deviceModuleModel.InputIdentificators, documents))
            {
                InOutDescription inputDescriptor;
                if (!inputDescriptors.TryGetValue(inputElement.Index, out inputDescriptor))
                {
                    throw new InvalidOperationException(string.Format(Properties.Resources.ElementDescriptorNotFound, inputElement));
                }
                inputElement.Title = inputDescriptor.Title + title;
            }

            foreach (var outputElement in GetElements(deviceModuleModel.OutputIdentificators, documents))
            {
                InOutDescription outputDescriptor;
                if (!outputDescriptors.TryGetValue(outputElement.Index, out outputDescriptor))
                {
                    throw new InvalidOperationException(string.Format(Properties.Resources.ElementDescriptorNotFound, outputElement));
                }
                outputElement.Title = outputDescriptor.Title + title;
            }

            // Each drawing that holds an affected element is refreshed once, after all titles are
            // set.
            foreach (var document in documents)
            {
                document.SmartRefreshAllViews();
            }
        }

        /// <summary>
        /// Lazy: an element's drawing is recorded only after the consumer takes the element and
        /// asks for the next one. Each drawing is added once. A Guid the host cannot resolve
        /// throws.
        /// </summary>
        private IEnumerable<IDynamicElement> GetElements(IEnumerable<Guid> elementIds, IList<Nevron.Diagram.NDrawingDocument> documents)
        {
            foreach (var elementId in elementIds)
            {
                var element = _host.GetElement<IDynamicElement>(elementId);
                if (element == null)
                {
                    throw new InvalidOperationException(string.Format(Properties.Resources.ElementNotFound, elementId));
                }
                yield return element;
                var document = ((Nevron.Diagram.NDiagramElement)element).Drawing;
                if (documents.IndexOf(document) < 0)
                {
                    documents.Add(document);
                }
            }
        }

        internal void OnStatusVariableSelect()
        {
            // The host must also implement ISelectVariableDescriptor, or the cast throws. Only
            // discrete variables are offered. A null result, as from a cancelled selection, leaves
            // the current binding unchanged.
            var async =
               ((ISelectVariableDescriptor)_host).SelectVariableDescriptor(new[]
                                                                  {
                                                                      VariableType.Discrete
                                                                  }, null);
            if (async == null)
            {
                return;
            }

            _model.StatusVariableDescriptor = async;
            // The view binds the variable's name, so that is the property raised.
            base.OnPropertyChanged("StatusVariableName");
        }

        public void Dispose()
        {
            // Calling Dispose again does nothing, so the handlers are never removed twice.
            if (_disposed)
            {
                return;
            }
            _model.SlotNumberChanged -= OnModelSlotNumberChanged;
            _host.GetDeviceModuleContainer().GetTreeNode().Nodes.Changed -= OnNodesChanged;
            _disposed = true;
            
        }

        private bool _disposed;
    }
}
