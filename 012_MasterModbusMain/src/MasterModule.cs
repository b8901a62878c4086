/*
 * Connects a Modbus master module to a host that must also act as a command processor and an event
 * aggregator. Initialize builds the shared repositories, output adapter, interface lookup,
 * components and node command factory once. CreateNodeContainer then reuses those fields to build
 * a presenter, views, an event subscription and a root tree node for each container. Initialize
 * must therefore run first, or every field read in CreateNodeContainer is still null. The tree
 * node collection and both repositories are shared by all containers created afterwards.
 */
using CommandProcessor;
using MasterModbus.Application;
using MasterModbus.Data;
using MasterModbus.Domain;
using MasterModbus.Presentation;
using MasterModbus.Presentation.Adapters;
using MasterModbus.Presentation.Details;
using MasterModbus.Presentation.Details.Views;
using MasterModbus.Presentation.Properties;
using MasterModbus.Presentation.Views;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MasterModbus.Main;

[Serializable]
internal class MasterModule : IModule
{
    TreeNodeCollection _treeNodeRepository;
    MasterModbusNodeCommandFactory _nodeCommandFactory;
    SlaveDevicesComponent _slaveDevicesComponent;
    VariableComponent _variableComponent;
    GetInterfaceService _getInterface;
    ICommandProcessor _logicCommandProcessor;
    IEventAggregator _eventAggregator;
    SlaveDeviceRepository _slaveDeviceRepo;
    VariableModelRepository _variableModelRepo;
    IOutputAdapter _hostAdapter;

    public void Initialize(IModuleHost host)
    {
        // Each cast throws if the host lacks that interface. The checks run in this order, so a
        // host missing both interfaces reports ICommandProcessor.
        _logicCommandProcessor = host as ICommandProcessor ?? throw new NotImplementInterfaceException<ICommandProcessor>();
        _eventAggregator = host as IEventAggregator ?? throw new NotImplementInterfaceException<IEventAggregator>();
        _treeNodeRepository = new TreeNodeCollection();

        _slaveDeviceRepo = new SlaveDeviceRepository();
        _variableModelRepo = new VariableModelRepository();
        InterfaceRepository interfaceRepo = new();
        // The adapter must exist before the interface repository is filled, because the
        // registration service receives it and adds device interfaces to the repository.
        _hostAdapter = new OutputAdapter(_logicCommandProcessor, _eventAggregator);
        new AddDeviceInterfaceToRepositoryService(_hostAdapter).AddTo(interfaceRepo);

        // The interface repository is a local, so this service is the only long-lived holder of
        // it. It is used together with the slave device repository.
        _getInterface = new GetInterfaceService
        (
            _slaveDeviceRepo,
            interfaceRepo
        );

        _slaveDevicesComponent = new SlaveDevicesComponent
        (
            _slaveDeviceRepo,
            _hostAdapter,
            _variableModelRepo,
            _getInterface
        );

        _variableComponent = new VariableComponent(_slaveDeviceRepo, _variableModelRepo, _hostAdapter);

        _nodeCommandFactory = new MasterModbusNodeCommandFactory
        (
            _slaveDevicesComponent,
            _logicCommandProcessor
        );
    }

    public INodeContainer CreateNodeContainer(IModelInfo _)
    {
        var topView = new SlaveDeviceTopView { Dock = System.Windows.Forms.DockStyle.Fill };
        // Only these three variable types get labels, so the presenter is given labels for just
        // Boolean, Long and Float.
        Dictionary<VariableType, string> variableTypes = new()
        {
            { VariableType.Boolean, Resources.BooleanName },
            { VariableType.Long, Resources.LongName },
            { VariableType.Float, Resources.FloatName }
        };
        var slaveDevicePresenter = new SlaveDevicePresenter
        (
            variableComponent: _variableComponent,
            typeValues: variableTypes,
            modbusFunctionValues: GetModbusFunctions(),
            slaveDeviceRepository: _slaveDeviceRepo,
            variableModelRepository: _variableModelRepo,
            outputAdapter: _hostAdapter
        );
        var variableCommandFactory = new ToolbarCommandFactory(_logicCommandProcessor);
        // The remote update service works on the same repositories as the components, so changes
        // pushed from LogicContext events land in the shared data.
        var updateVariableByRemoteService = new UpdateVariableByRemoteService(_variableModelRepo, _slaveDeviceRepo);
        // Remote LogicContext events reach the presenter from the start; the variable table view is
        // created only on first access.
        var unsubscriber = _eventAggregator.RegisterHandler
        (
            new LogicContextEventHandler
            (
                slaveDevicePresenter,
                _variableComponent,
                updateVariableByRemoteService
            )
        );
        // The Lazy built from a factory creates the view on the first Value access and returns
        // that same instance afterwards.
        Lazy<VariableTableView> lazyView = new(() => new(slaveDevicePresenter, variableCommandFactory)
        {
            Dock = System.Windows.Forms.DockStyle.Fill
        });
        var slaveDeviceNodeContainerFactory = new SlaveDeviceNodeContainerFactory
        (
            _slaveDevicesComponent,
            _treeNodeRepository,
            new SlaveDeviceViewModelFactory(_slaveDevicesComponent, _treeNodeRepository, _getInterface),
            topView,
            lazyView,
            slaveDevicePresenter
        );

        // Each container gets its own new MasterModbusModel and RootView, while the repositories
        // and components passed in are the module-wide instances.
        MasterModbusNodeContainer container = new
        (
            _treeNodeRepository,
            _slaveDevicesComponent,
            _logicCommandProcessor,
            slaveDeviceNodeContainerFactory,
            _nodeCommandFactory,
            _variableComponent,
            new MasterModbusModel()
        )
        { Content = new RootView { Dock = System.Windows.Forms.DockStyle.Fill } };

        container.Disposed += (_, _) =>
        {
            // The handler subscription lives as long as the container, so events stop reaching a
            // dead presenter. IsValueCreated keeps disposal from constructing the view just to
            // dispose it.
            unsubscriber.Dispose();
            if (lazyView.IsValueCreated)
            {
                lazyView.Value.Dispose();
            }
        };

        // The root node carries a single command, which adds a slave device to this particular
        // container.
        TreeNodeEx node = new(container, new NCommand[] { _nodeCommandFactory.CreateAddSlaveDeviceCommand(container, _getInterface) })
        {
            Text = Resources.MasterModbusTreeNodeName
        };

        _treeNodeRepository.AddRootNode(node);

        // Stored models are loaded last, after the disposal hook is attached and the root node is
        // registered in the shared collection.
        container.LoadStoreModels(_getInterface);

        return container;
    }
    /// <summary>
    /// Both members always throw NotSupportedException, so a caller must not rely on this module
    /// for a type name or an icon.
    /// </summary>
    public string GetTypeName() => throw new NotSupportedException();
    public Image GetIcon() => throw new NotSupportedException();

    /// <summary>
    /// The string values are the labels shown for each function. None has no code, so it
    /// shows a "not defined" resource text instead.
    /// </summary>
    static Dictionary<ModbusFunction, string> GetModbusFunctions()
    {
        // The presenter can label only the functions listed here. Any ModbusFunction value left
        // out of this map has no text.
        return new Dictionary<ModbusFunction, string>
        {
            { ModbusFunction.OxO1, "0x01" },
            { ModbusFunction.OxO2, "0x02" },
            { ModbusFunction.OxO3, "0x03" },
            { ModbusFunction.OxO4, "0x04" },
            { ModbusFunction.OxO5, "0x05" },
            { ModbusFunction.OxO6, "0x06" },
            { ModbusFunction.OxOf, "0x0F" },
            { ModbusFunction.Ox1O, "0x10" },
            { ModbusFunction.None, Resources.ModbusFunctionNotDefined }
        };
    }
}
