/*
 * Adapts the editor's visualization tree to one device series, covering native size calculation,
 * analysis of the tree into a visualization structure, keyboard copy-paste and drag-drop checks.
 * Ctrl+C passes the nodes chosen by the copy service to the copy-paste service. Ctrl+V pastes into
 * the tree and reports failures through the host. Analysis first numbers the screens of every loop
 * node, then turns each screen's control elements and transitions into visual objects that refer
 * to other screens by those numbers.
 */
using Owen.ExternalInterfaces;
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.ApplicationLayer.CopyPaste;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Entities;
using ElreVio.Visualization.Infrastructure.Details.Series200;
using ElreVio.Visualization.Presenters;

using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;

using Owen.ExternalInterfaces.Interfaces;
using Owen.General.Interfaces;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Exceptions;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;

using ApiException = Owen.ProgrammableRelay.Exceptions.InvalidReferenceException;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200
{
    internal sealed class DefaultVisualizationModuleFacade : BaseVisualizationModuleFacade
    {
        private readonly IVisualizationFacade _visualFacade;
        private readonly GetTreeNodesToCopyService _getTreeNodesToCopyService;

        public override IScreenCopyPasteService CopyPasteService { get; }

        public DefaultVisualizationModuleFacade(IVisualizationFacade visualFacade, ScreenCopyPasteService screenCopyPasteService, GetTreeNodesToCopyService getTreeNodesToCopyService)
        {
            _visualFacade = visualFacade ?? throw new ArgumentNullException(nameof(visualFacade));
            _getTreeNodesToCopyService = getTreeNodesToCopyService;
            CopyPasteService = screenCopyPasteService ?? throw new ArgumentNullException(nameof(screenCopyPasteService));
        }

        public override void LoadDefaultTree(IVisualizationTree tree)
        {
            // Only the concrete VisualizationTree can load its defaults; any other implementation,
            // or null, throws InvalidOperationException.
            VisualizationTree visualizationTree = tree as VisualizationTree ?? throw new InvalidOperationException();

            visualizationTree.LoadDefaultTree();
        }

        public override void SelectTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes, IVisualizationTree visualizationTree)
        {
            visualizationTree.SelectedNodeDescriptions = treeNodes.ToList();
        }

        internal override async void HandleTreeViewKeyDown(IVisualizationTree visualizationTree, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                List<ITreeNodeDescription> selectedTreeNodes = _getTreeNodesToCopyService.GetSelectedTreeNodes().ToList();

                // An empty selection returns here, so Copy is never called with an empty list.
                if (!selectedTreeNodes.Any())
                {
                    return;
                }

                CopyPasteService.Copy(selectedTreeNodes);
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                try
                {
                    await CopyPasteService.PasteTo(visualizationTree);
                }
                catch (Exception ex)
                {
                    // The error is shown to the user through the host and then rethrown, so the
                    // exception still leaves the handler.
                    _visualFacade.Host.ShowErrorMessageWithDetails(ex);
                    throw;
                }

            }
        }

        internal override bool CanDropNodeToTree(IVisualizationTreeView treeView, NLightUIItemDragDropEventArgs args)
        {
            // A drop is refused whenever more than one node is selected.
            if (treeView.GetSelectedTreeNodes().Count() > 1)
            {
                return false;
            }

            ITreeNodeDescription sourceModel = (ITreeNodeDescription)args.Item.Tag;

            // The target is the visible node at the cursor's height; where no node lies under the
            // cursor this is null and the drop is refused.
            NTreeNode? destinationNode = treeView.VisibleNodeFromY(args.MousePosition.Y);

            if (destinationNode == null)
            {
                return false;
            }

            ITreeNodeDescription destinationModel = (ITreeNodeDescription)destinationNode.Tag;

            // Flags are tested in the order Scroll, Move, Copy, so an effect that carries Scroll
            // is refused even if Move or Copy is also set.
            if ((args.Effect & ENUIDragDropEffects.Scroll) != 0)
            {
                return false;
            }
            else if ((args.Effect & ENUIDragDropEffects.Move) != 0)
            {
                // Move places the source beside the destination: under the destination's parent,
                // at the index computed from the mouse position.
                return sourceModel.CanMoveTo(destinationModel.Parent, treeView.GetDropTargetIndex(destinationNode, args.MousePosition));
            }
            else if ((args.Effect & ENUIDragDropEffects.Copy) != 0)
            {
                // Copy places the source inside the destination after its last child; for example,
                // a destination with 3 children gives index 3.
                return sourceModel.CanMoveTo(destinationModel, destinationModel.Children.Count);
            }

            return false;

        }

        public override int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
        {
            // Both collections are copied to arrays and passed with their counts to the native
            // routine, whose result is returned unchanged.
            return Native.GetVisualizationSize(visualizationData.ToArray(), visualizationData.Count, constantData.ToArray(), constantData.Count);
        }

        public override IVisualObject AnalizeVisualization(IVisualizationTree tree, IBuilderFacade buildingFacade)
        {
            if (!(buildingFacade is ISeries200BuilderFacade))
                throw new InvalidOperationException();

            var buildFacade = buildingFacade as ISeries200BuilderFacade;          

            List<VisualBaseProperty> visualObjects = new List<VisualBaseProperty>();


            int index = 0;
                       
            // Screen shapes of all loop nodes, in tree enumeration order, are materialised once
            // because the list is read twice below.
            List<ScreenBaseShape> visibleScreens = tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<LoopViewModel>().SelectMany(item => item.GetScreenShapes()).ToList();

            // ToDictionary runs at once, so the captured counter numbers screens in list order:
            // screens A, B and C get 0, 1 and 2. Two shapes that share a document UniqueId make
            // ToDictionary throw ArgumentException.
            Dictionary<Guid, int> screens = visibleScreens.Select(item => item.ScreenProperty.Screen)
                .ToDictionary(screen => screen.ScreenDocument.UniqueId, screen => index++);

            IHostContract host = _visualFacade.Host;

            foreach (ScreenBaseShape element in visibleScreens)
            {
                ScreenShapeProperty nproperty = (ScreenShapeProperty)element.ScreenProperty;
                ScreenDevice screen = nproperty.Screen;
                ScreenDrawingDocument document = screen.ScreenDocument;

                List<VisualBaseProperty> properties = new List<VisualBaseProperty>();
                var elements = document.GetControlElements().OfType<ControlElement>().Where(item => !item.IsHoveringElement);
                
                foreach (ControlElement controlElement in elements)
                {
                    try
                    {
                        properties.AddRange(controlElement.GetVisualObject(buildFacade));
                    }
                    catch (ApiException)
                    {
                        // The reference error is rethrown carrying the element's path from its
                        // screen, so the message names the failing element.
                        throw new ApiException(controlElement.GetPathFromScreenDevice(screen));
                    }
                }

                // Transitions that target ScreenDevice.Empty are dropped. Each remaining
                // transition resolves its target to that screen's number, or to -1 when the target
                // is not among the collected screens. The Select is deferred, so these bindings
                // are built only when the sequence is enumerated.
                var transitions = nproperty.Transitions
                    .Where(transition => transition.NumberScreen.Value != ScreenDevice.Empty)
                    .Select(item => new TransitionVisualObject(item.GetBindingToScreen(buildFacade, screen =>
                    {
                        return screens.TryGetValue(screen.ScreenDocument.UniqueId, out int result) ? result : -1;
                    }), item.GetBindingToCondition(buildFacade)));

                visualObjects.Add(new ScreenVisualObject(transitions, properties, new ConstantProperty(1, 1, VariableType.Int)));
            }

            var deviceDescription = host.GetDeviceDescription();

            return new VisualizationStructure(visualObjects, deviceDescription?.DeviceFamily.Display);
        }

    }
}
