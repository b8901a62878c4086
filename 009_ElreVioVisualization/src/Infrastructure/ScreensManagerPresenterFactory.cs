/*
 * Builds the screens manager presenter in one of two wirings, chosen by the device family's
 * container version. Version 1 puts together a clipboard-backed copy-paste service, a tree service
 * and a module facade around the visualization facade. Version 2 wraps a non-empty visualization
 * module in adapters, creates a new tree and registers event handlers on the aggregator that
 * receive that tree. Any other version throws NotSupportedException.
 */
using ElreVio.Visualization.ApplicationLayer.ContainersVer2;
using ElreVio.Visualization.ApplicationLayer.CopyPaste;
using ElreVio.Visualization.Domain.ContainersVer2.Editor;
using ElreVio.Visualization.Entities;
using ElreVio.Visualization.Entities.ContainersVer2;
using ElreVio.Visualization.Infrastructure.Adapters.ContainersVer2;
using ElreVio.Visualization.Infrastructure.Adapters.Series200;
using ElreVio.Visualization.Infrastructure.ContainersVer2;
using ElreVio.Visualization.Infrastructure.Details.Series200;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Properties;
using ElreVio.Visualization.Proxies;
using ElreVio.Visualization.Views;

using CommandProcessor;

using Owen.ExternalInterfaces;

using System;

namespace ElreVio.Visualization.Infrastructure;

internal sealed class ScreensManagerPresenterFactory
{
    private readonly IHostContract _host;
    private readonly IVisualizationFacade _visualizationFacade;

    public ScreensManagerPresenterFactory(IHostContract host, IVisualizationFacade visualizationFacade)
    {
        _host = host;
        _visualizationFacade = visualizationFacade;
    }

    internal IScreensManagerPresenter Create(VisualizationTreeView treeView,
        VisualizationModuleProxy visualizationModule,
        IEventAggregator eventAggregator)
    {
        switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
        {
            case 1:
                {
                    // The tree service and the module facade share this one copy-paste service, so
                    // both work through the same clipboard tool.
                    var copyPasteService = new ScreenCopyPasteService(
                    _visualizationFacade.Host,
                    new ClipboardTool(_host),
                    new ScreenshotShapeFactory(_visualizationFacade));

                    var treeService = new Entities.VisualizationTree(_visualizationFacade, copyPasteService);


                    return new ScreensManagerPresenter(
                        treeView,
                        treeService,
                        new DefaultVisualizationModuleFacade(
                            _visualizationFacade, copyPasteService, new GetTreeNodesToCopyService(treeView)),
                        _host);
                }
            case 2:
                {
                    // An empty module cannot back version 2, so the method throws
                    // InvalidOperationException before any handler is registered.
                    if (visualizationModule.IsEmpty())
                    {
                        throw new InvalidOperationException();
                    }

                    var findTabSubscriber = new BuildTreeOutputAdapter(visualizationModule, _host);
                    // The library controller is the host cast with as, so it is null when the host
                    // does not implement ILibraryController.
                    var proxy = new GraphicVisualizationModuleAdapter(visualizationModule, _host, _host as ILibraryController, eventAggregator,
                        findTabSubscriber);

                    var treeService = new Entities.ContainersVer2.VisualizationTree();

                    // Each Create call registers these handlers again on the given aggregator.
                    eventAggregator.RegisterHandler(_host.GetVariableEventHandler());
                    // The event handler gets the same tree service that the presenter receives,
                    // along with tab and document lookup services built on the host.
                    eventAggregator.RegisterHandler(new VisualizationEventHandler(
                            treeService,
                            visualizationModule,
                            new FindDocumentTabService(_host),
                            new FindDocumentService(_host),
                            _host));

                    return new ScreensManagerPresenter(treeView, treeService, proxy, _host);
                }
        }

        throw new NotSupportedException();
    }
}
