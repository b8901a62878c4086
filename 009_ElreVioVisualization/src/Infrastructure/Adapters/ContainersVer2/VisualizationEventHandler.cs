/*
 * Applies events from the visualization module to the host UI, keeping the tree descriptions, open
 * document tabs, selected element property, editor scale, undo/redo availability and the project's
 * modified flag in step. Handle casts each event to dynamic, so the When overload matching its
 * runtime type is chosen. An event type with no overload makes binding throw
 * RuntimeBinderException, which is swallowed. Tree changes edit the shared IVisualizationTree
 * descriptions in place, and node removal closes the affected tabs first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.Visualization.ApplicationLayer.ContainersVer2;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Domain.ContainersVer2.Editor;
using ElreVio.Visualization.Infrastructure.ContainersVer2;
using ElreVio.Visualization.Properties;
using CommandProcessor;
using Microsoft.CSharp.RuntimeBinder;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using Owen.General.Interfaces;
using VisualizationContext.Messages.Events;
using ElementProperty =
    ElreVio.Visualization.Domain.ContainersVer2.Editor.ElementProperty;

namespace ElreVio.Visualization.Infrastructure.Adapters.ContainersVer2
{
    internal sealed class VisualizationEventHandler : IEventHandler
    {
        private readonly IVisualizationTree _visualizationTree;
        private readonly VisualizationTranslator _visualizationTranslator;
        private readonly IHostContract _host;
        private readonly IFindDocumentTabService _findDocumentEditorService;
        private readonly IFindDocumentService _findDocumentService;
        private readonly CloseDocumentTabsService _closeDocumentTabsService;

        public VisualizationEventHandler(IVisualizationTree visualizationTree,
                                         ICommandProcessor visualizationModule,
                                         IFindDocumentTabService findDocumentTabService,
                                         IFindDocumentService findDocumentService,
                                         IHostContract host)
        {
            _visualizationTree = visualizationTree;
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _findDocumentEditorService = findDocumentTabService;
            _findDocumentService = findDocumentService;
            _visualizationTranslator = new VisualizationTranslator(visualizationModule);
            // The close service shares the tab finder and host with this handler.
            _closeDocumentTabsService = new CloseDocumentTabsService(_findDocumentEditorService, host);
        }

        public void Handle(Event @event)
        {
            try
            {
                When((dynamic) @event);
            }
            catch (RuntimeBinderException)
            {
                // Игнорируем событие
            }
        }

        /// <summary>
        /// Every description is indexed by UniqueId (ToDictionary throws on a duplicate id), and
        /// the added node is translated against that index. The result is appended to the parent's
        /// children, or to the root list when the parent id is not found.
        /// </summary>
        private void When(TreeNodeAdded @event)
        {
            var treeNodeDescriptions = _visualizationTree.TreeNodeDescriptions
                                                         .GetAllTreeNodeDescriptions()
                                                         .ToDictionary(item => item.UniqueId);
            var parentDesc = treeNodeDescriptions.TryGetValue(@event.ParentUniqueId, out var res) ? res : null;
            var treeDescriptions = _visualizationTranslator
                .FromVisualizationContext(Enumerable.Repeat(@event.AddingNode, 1), treeNodeDescriptions);

            if (parentDesc == null)
            {
                _visualizationTree.TreeNodeDescriptions.AddRange(treeDescriptions);
                return;
            }

            parentDesc.Children.AddRange(treeDescriptions);
        }

        /// <summary>
        /// Tabs are closed for everything GetAllTreeNodeDescriptions yields from the removed node,
        /// before it is detached. A Guid.Empty parent means a root-level node. If a named parent is
        /// missing, the method returns after the tabs are already closed.
        /// </summary>
        private void When(TreeNodeRemoved @event)
        {
            var foundNode = _visualizationTree.TreeNodeDescriptions.GetAllTreeNodeDescriptions()
                                              .FirstOrDefault(item => Equals(item.UniqueId, @event.RemovingTreeNodeUniqueId));
            if (foundNode == null)
                return;

            _closeDocumentTabsService.CloseByTreeNodes(Enumerable.Repeat(foundNode, 1).GetAllTreeNodeDescriptions());

            if (Equals(@event.ParentUniqueId, Guid.Empty))
            {
                _visualizationTree.TreeNodeDescriptions
                                  .RemoveAll(item => Equals(item.UniqueId, @event.RemovingTreeNodeUniqueId));
            }
            else
            {
                var foundParent = _visualizationTree.TreeNodeDescriptions
                                                    .GetAllTreeNodeDescriptions()
                                                    .FirstOrDefault(item => Equals(item.UniqueId,
                                                                                   @event.ParentUniqueId));
                if (foundParent == null)
                    return;

                foundParent.Children.RemoveAll(item => Equals(item.UniqueId, @event.RemovingTreeNodeUniqueId));
            }
        }

        /// <summary>
        /// The project is always marked modified, and the user program is refreshed only when the
        /// event says it changed.
        /// </summary>
        private void When(VisualizationModifiedEvent ev)
        {
            _host.SetModifiedProject();
            if (ev.UserProgramHasBeenChanged)
            {
                _host.UpdateUserProgram();
            }
        }

        /// <summary>
        /// The property is stored on the document so the editor adapter can show it again when its
        /// view is reactivated. A missing document throws ContractException.
        /// </summary>
        private void When(ElementSelectedEvent @event)
        {
            var elementProperty = new ElementProperty(@event.ElementProperty, @event.Title, @event.ElementUniqueId);
            var doc = _findDocumentService.FindByDocumentId(@event.DocumentUniqueId) ?? throw new ContractException(Resources.EditorDocumentNotFound);
            doc.SelectedElementProperty = elementProperty;
            _host.SelectPropertyElement(elementProperty);
        }

        /// <summary>
        /// The editor's ScaleValue setter ignores changes under 0.1, so an echo of the editor's own
        /// zoom does not raise ScaleChanged again.
        /// </summary>
        private void When(EditorScaleChangedEvent ev)
        {
            var foundDocument = _findDocumentEditorService.FindByDocumentId(ev.DocumentUniqueId);
            var view = (foundDocument.Client as IViewPanel)?.GetMainView() as IEditorController;
            if (view == null)
                return;

            view.ScaleValue = ev.ScaleValue;
        }

        /// <summary>
        /// ElementId is used both as a tree node id and as a document id, so a renamed screen
        /// updates its tree text, its selected property title and its open tab title.
        /// </summary>
        private void When(TitleChangedEvent @event)
        {
            var treeNodeDescription = _visualizationTree.FindByUniqueId(@event.ElementId);
            if (treeNodeDescription != null)
                treeNodeDescription.Text = @event.Title;

            UpdateElementTitleIfSelected(@event.Title, @event.ElementId);
            UpdateDocumentTitleIfOpened(@event.Title, @event.ElementId);
        }

        /// <summary>
        /// Only a HistoryService is toggled; any other history service returns nothing here and is
        /// left as it is.
        /// </summary>
        private void When(AvailabilityOfChangeHistoryToUndoEvent ev)
        {
            var foundDocument = _findDocumentService.FindByDocumentId(ev.DocumentUniqueId);
            var historyService = foundDocument.GetHistoryService() as HistoryService;
            if (historyService == null)
                return;

            if (ev.IsAvailable)
                historyService.EnableUndo();
            else
                historyService.DisableUndo();
        }

        private void When(AvailabilityOfChangeHistoryToRedoEvent ev)
        {
            var foundDocument = _findDocumentService.FindByDocumentId(ev.DocumentUniqueId);
            var historyService = foundDocument.GetHistoryService() as HistoryService;
            if (historyService == null)
                return;

            if (ev.IsAvailable)
                historyService.EnableRedo();
            else
                historyService.DisableRedo();
        }

        /// <summary>
        /// ChangeTitle's result is assigned back to the document's property.
        /// </summary>
        private void UpdateElementTitleIfSelected(string title, Guid elementId)
        {
            var foundSelectedDocument = _findDocumentService.FindBySelectedElementId(elementId);
            if (foundSelectedDocument != null)
            {
                foundSelectedDocument.SelectedElementProperty =
                    foundSelectedDocument.SelectedElementProperty.ChangeTitle(title);
            }
        }

        /// <summary>
        /// Having no document returns quietly, but having a document without an editor tab throws.
        /// The host is told about the new name and the project is marked modified.
        /// </summary>
        private void UpdateDocumentTitleIfOpened(string title, Guid documentId)
        {
            var document = _findDocumentService.FindByDocumentId(documentId);
            if (document == null)
                return;

            document.Title = title;

            var editor = _findDocumentEditorService.FindByDocumentId(documentId);
            if (editor == null)
                throw new ArgumentNullException($"editor {title}, {documentId}");

            _host.OnNameScreenChanged(title, editor);
            _host.SetModifiedProject();
        }
    }
}
