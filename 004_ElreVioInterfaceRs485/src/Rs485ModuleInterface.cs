/*
 * Connects the RS485 interface to the host: it builds interface models through the model factory,
 * registers them with the host's variable collection controller and wraps them in node containers
 * for the tree of communication modules. The host and the three factories are injected once and
 * shared by every operation, and Initialize adds nothing to them. CreateDefaultInterface builds a
 * new interface in a free slot together with its own device. CreateNodeContainer registers an
 * existing model and has its presenter add the own device. CreateModel only builds a model and
 * registers nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElreVio.InterfaceRs485.Factories;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.BoundaryObjects;
using ElreVio.InterfaceRs485.Models;
using ElreVio.InterfaceRs485.Properties;

namespace ElreVio.InterfaceRs485
{
    /// <summary>
    /// Фабрика по созданию перечня поддерживаемых модулей и моделей по электронной интерфейса RS485
    /// </summary>
    internal sealed class Rs485ModuleInterface : IInterfaceModule
    {
        private readonly IModuleInterfaceHost _host;
        private readonly IInterfaceRs485ModelFactory _modelFactory;
        /// <summary>
        /// Both factories have the same type, but they have different roles: this one is handed to
        /// interface models and builds the tree containers, and the next one is used only for the
        /// interface's own device.
        /// </summary>
        private readonly INodeContainerFactory _nodeContainerFactory;
        private readonly INodeContainerFactory _deviceContainerFactory;
        /// <summary>
        /// Both flags start as true and are only read and written through CanAdd and CanRemove.
        /// </summary>
        private bool _canAdd = true;
        private bool _canRemove = true;

        public Rs485ModuleInterface(IInterfaceRs485ModelFactory modelFactory, INodeContainerFactory nodeContainerFactory, INodeContainerFactory deviceContainerFactory, IModuleInterfaceHost host)
        {
            // Every dependency is required, so a null one fails construction at once instead of at
            // first use.
            _nodeContainerFactory = nodeContainerFactory ?? throw new ArgumentNullException(nameof(nodeContainerFactory));
            _deviceContainerFactory = deviceContainerFactory ?? throw new ArgumentNullException(nameof(deviceContainerFactory));
            _modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        /// <summary>
        /// Возможность добавления новых моделей
        /// </summary>
        public bool CanAdd
        {
            get => _canAdd;
            set => _canAdd = value;
        }

        /// <summary>
        /// Возможность удаления существующих моделей
        /// </summary>
        public bool CanRemove
        {
            get => _canRemove;
            set => _canRemove = value;
        }

        /// <summary>
        /// Does nothing; the host this class works with is the one passed to the constructor.
        /// </summary>
        public void Initialize(IModuleHost host)
        {
        }

        public void CreateDefaultInterface()
        {
            try
            {
                IVariableCollectionController variableCollectionController = _host.GetVariableCollectionController();
                // The free slot number reported by the host becomes the slot of the new interface.
                int slot = (int)_host.GetFreeSlotNumber();
                var interfaceModel = _modelFactory.CreateInterfaceRs485Model(slot, _host, _nodeContainerFactory, null);
                // Interface info is added first and device info second, in the same
                // parent-then-child order in which they are created.
                variableCollectionController.AddInterfaceInfo(interfaceModel);

                // The interface model creates its own device, named from resources, using the
                // device container factory.
                var selfDevice = interfaceModel.CreateDeviceModel(Resources.SelfName, _deviceContainerFactory);
                variableCollectionController.AddDeviceInfo(selfDevice);
            }
            catch (InvalidOperationException exception)
            {
                // Only InvalidOperationException becomes an OK message with an exclamation image,
                // and any other exception reaches the caller; steps completed before the throw are
                // not undone.
                _host.ShowMessage(
                    exception.Message,
                    MessageBoxButtons.OK,
                    OwenSystemImages.Exclamation,
                    null,
                    null);
            }
        }

        /// <returns>Тип интерфейса поддерживаемый фабрикой</returns>
        public string GetTypeName()
        {
            return Resources.InterfaceType;
        }

        /// <returns>Иконка модуля связи</returns>
        public Image GetIcon()
        {
            return Resources.rs485;
        }

        /// <summary>
        /// Создает объекты узлов для отображения в дереве Модулей связей.
        /// </summary>
        /// <param name="model">    
        /// Значения свойств и переменных интерфейса связи, необходимые для создания объектов.
        /// </param>
        /// <returns>Контейнер объектов дерева модулей связи</returns>
        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            // The model is registered with the controller before its container is built.
            _host.GetVariableCollectionController().AddInterfaceInfo(model);
            // The cast assumes the factory returns an InterfaceRs485Presenter, and any other
            // container type throws InvalidCastException.
            var presenter = (InterfaceRs485Presenter)_nodeContainerFactory.CreateNodeContainer(model, _host);
            // The presenter adds the interface's own device before the container is returned.
            presenter.AddSelfDevice();

            return presenter;
        }

        public IModelInfo CreateModel(DeviceInfo deviceInfo)
        {
            // Builds a model for the slot of the given device info but does not register it,
            // unlike CreateDefaultInterface and CreateNodeContainer.
            return _modelFactory.CreateInterfaceRs485Model(deviceInfo.SlotNumber, _host, _nodeContainerFactory, null);
        }
    }
}
