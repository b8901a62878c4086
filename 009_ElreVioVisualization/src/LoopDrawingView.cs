using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Presenters;
using Nevron.Diagram.WinForm;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization
{
    /// <summary>The view of a loop's diagram: its screens (selected ones shown in the property panel, removed through the context menu).</summary>
    internal sealed class LoopDrawingView : NDrawingView
    {
        private readonly LoopViewModel _loopViewModel;

        public LoopDrawingView(LoopViewModel loopViewModel, ILibraryFactory libraryFactory, IHostContract host)
        {
            _loopViewModel = loopViewModel;
            Controller.Tools.Add(new ContextMenuTool(new ScreenViewModelDeleteCommandFactory(this)));
            Controller.Tools.Add(new NMoveTool());
            // Passed on with this view as sender and empty args, whatever the selection change
            // was.
            Selection.Changed += (sender, args) => SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SelectionChanged;

        public IEnumerable<ISelectableElement> GetSelectedElements() => Selection.Nodes.OfType<ISelectableElement>();

        /// <summary>
        /// ToList builds the whole list before removal starts, so the selection is not read while
        /// screens are removed.
        /// </summary>
        internal void RemoveSelectedScreenShapes() =>
            _loopViewModel.RemoveScreenViewModels(Selection.Nodes.OfType<ScreenBaseShape>().Select(_loopViewModel.FindScreenViewModel).ToList());
    }
}
