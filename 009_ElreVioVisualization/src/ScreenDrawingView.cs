using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.ApplicationLayer.CopyPaste;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Infrastructure.Details.Series200;
using Nevron.Diagram.WinForm;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization
{
    /// <summary>
    /// The view of a screen document: it moves and resizes elements on the symbol grid, takes elements dropped
    /// from the library, moves the selected elements with the arrow keys, removes them with Delete, and copies
    /// and pastes them (its context menu).
    /// </summary>
    internal sealed class ScreenDrawingView : NDrawingView, ICopyPaste
    {
        private readonly IScreenCopyPasteService _copyPasteService;

        public ScreenDrawingView(IHostContract host, IVisualizationFacade visualizationFacade)
        {
            Host = host;
            _copyPasteService = new ScreenCopyPasteService(host, new ClipboardTool(host), new ScreenshotShapeFactory(visualizationFacade));
            Controller.Tools.Add(new ContextMenuTool(new DeleteCommandsFactory(this, new CopyPasteCommandsFactory(this, new ElementCommandsFactory()))));
            Controller.Tools.Add(new ToolHandleScreen());
            Controller.Tools.Add(new ScreenMoveTool());
            Controller.Tools.Add(new DragDropToScreenTool());
        }

        public IHostContract Host { get; }

        private ScreenDrawingDocument ScreenDocument => (ScreenDrawingDocument)Document;

        /// <summary>
        /// Without this, arrow keys move focus between controls and never reach OnKeyDown.
        /// </summary>
        protected override bool IsInputKey(Keys keyData) =>
            keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Only ControlElements are moved or deleted; other selected nodes are ignored.
            var selected = Selection.Nodes.Filter(new Nevron.Filters.NInstanceOfTypeFilter(typeof(ControlElement)));
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    // Each key press moves the selection one step, commits the history, then
                    // repaints.
                    new ControlsMoveTool(ScreenDocument).Move(selected, e.KeyCode);
                    ScreenDocument.Commit();
                    Refresh();
                    break;
                case Keys.Delete:
                    DeleteCommandsFactory.RemoveElements(selected, this);
                    Refresh();
                    break;
                case Keys.C when e.Control:
                    CopyFromDocument();
                    break;
                case Keys.V when e.Control:
                    // Not awaited: the handler returns at once and Refresh runs when the paste
                    // completes.
                    _ = PasteToDocument();
                    break;
            }
        }

        /// <summary>
        /// Hovering elements are never copied.
        /// </summary>
        public void CopyFromDocument() =>
            _copyPasteService.Copy(Selection.Nodes.OfType<ControlElement>().Where(element => !element.IsHoveringElement).ToList());

        public async Task PasteToDocument()
        {
            await _copyPasteService.PasteTo(ScreenDocument, Selection);
            Refresh();
        }
    }
}
