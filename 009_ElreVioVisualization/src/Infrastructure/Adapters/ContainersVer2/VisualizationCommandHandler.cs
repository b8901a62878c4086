/*
 * Answers commands that the visualization module raises back toward the editor: opening or
 * activating a screen editor for a tree node, and turning dropped library data into a fresh
 * object. HandleCommand picks a private When overload at run time through dynamic dispatch. A
 * command with no matching overload is reported as UnhandledCommandException. Instances come from
 * WithLogicCommandHandler, which chains the host's logic command processor behind this handler and
 * supplies a library factory tied to the host's library browser.
 */
using ElreVio.Visualization.ApplicationLayer.ContainersVer2;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Domain.ContainersVer2.Editor;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Presenters;
using CommandProcessor;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using ProgramRelayFbd.Messages;
using ProgramRelayFbd.Messages.CommandResults;
using ProgramRelayFbd.Messages.Commands;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using VisualizationContext.Messages;

namespace ElreVio.Visualization.Infrastructure.Adapters.ContainersVer2;

internal sealed class VisualizationCommandHandler : BaseCommandProcessor
{
    private readonly IVisualizationTree _visualizationTree;
    private readonly IHostContract _host;
    private readonly IFindDocumentTabService _findDocumentEditorService;
    private readonly ICommandProcessor _visualizationModule;
    private readonly ILibraryFactory _libraryFactory;

    private VisualizationCommandHandler(IVisualizationTree visualizationTree,
                                        ICommandProcessor visualizationModule,
                                        ILibraryFactory libraryFactory,
                                        IHostContract host,
                                        IFindDocumentTabService? findDocumentEditorService = null,
                                        BaseCommandProcessor? nextProcessor = null)
        : base(nextProcessor)
    {
        // Only the tree is null-checked; when no tab finder is given, one is built from the host.
        _visualizationTree = visualizationTree ?? throw new ArgumentNullException(nameof(visualizationTree));
        _host = host;
        _findDocumentEditorService = findDocumentEditorService ?? new FindDocumentTabService(host);
        _visualizationModule = visualizationModule;
        _libraryFactory = libraryFactory;
    }

    internal static VisualizationCommandHandler WithLogicCommandHandler(IVisualizationTree visualizationTree, ICommandProcessor visualizationContext, IHostContract host, IFindDocumentTabService? findDocumentEditorService = null)
    {
        // The library browser is taken from the host only when the host also implements
        // ILibraryController; otherwise null is passed to the tab service.
        var libraryFactory = new ModuleVisualLibraryFactory(new AddLibraryComponentTabService((host as ILibraryController)?.LibraryBrowser));
        return new VisualizationCommandHandler(visualizationTree, visualizationContext, libraryFactory, host,
            findDocumentEditorService, host.CreateLogicCommandProcessor(visualizationContext));
    }

    protected override CommandResult HandleCommand(Command command)
    {
        try
        {
            // Casting to dynamic makes overload resolution use the command's runtime type, so a
            // new command needs only a new private When overload; if none fits, the binder throws
            // RuntimeBinderException.
            return this.When((dynamic)command);
        }
        catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
        {
            throw new UnhandledCommandException(command);
        }
    }

    private CommandResult When(ShowScreenEditorCommand command)
    {
        // The editor carried by the command must be a WPF UIElement because it becomes the child
        // of the editor adapter.
        if (!(command.Editor is UIElement editor))
        {
            throw new InvalidOperationException();
        }
        var visualizationDocument = _findDocumentEditorService.FindByTreeNode(command.TreeNodeUniqueId);
        // An editor tab already open for this tree node is only brought to the front, so repeating
        // the command does not open a second tab.
        if (visualizationDocument != null)
        {
            _host.ActivateContainer(visualizationDocument);
        }
        else
        {
            var treeNodeDescription = _visualizationTree.FindByUniqueId(command.TreeNodeUniqueId) ?? throw new InvalidOperationException();
            // A new editor wraps a document that has its own history service keyed by the document
            // id and is titled with the node's text; the command's scale is applied to it.
            var screenEditor = new VisualizationItemEditorAdapter(treeNodeDescription.UniqueId,
                new Document(command.DocumentUniqueId, new HistoryService(_visualizationModule, command.DocumentUniqueId), treeNodeDescription.Text),
                _visualizationModule, _libraryFactory, _host)
            {
                Child = editor,
                Dock = DockStyle.Fill,
                ScaleValue = command.ScaleValue
            };
            var screenEditorView = new SimpleEditorScreenView(new ModuleScreenEditorPresenter(screenEditor, _host))
            {
                Dock = DockStyle.Fill
            };
            // The view is initialized before the host adds it as a container under the document
            // title.
            screenEditorView.Initialize();
            _host.AddContainer(screenEditorView, screenEditor.Document.Title);
        }
        return SuccessfulResult.Instance;
    }

    private CommandResult When(GetRealObjectFromDropDataCommand command)
    {
        if (!(command.Data is NLibraryDataObject libraryDataObject))
        {
            return new ErrorResult(new NotSupportedException());
        }
        // The first master whose Tag implements ICloneable is used; dropped library data without
        // such a tag yields an error result.
        if (libraryDataObject.Masters.Select(item => item.Tag).OfType<ICloneable>().FirstOrDefault() is not { } cloneableViewModel)
        {
            return new ErrorResult(new NotImplementInterfaceException<ICloneable>());
        }
        // A clone is returned, so the library item's own view model is not shared with the placed
        // object.
        return new GetRealObjectFromDropDataResult(cloneableViewModel.Clone());
    }
}
