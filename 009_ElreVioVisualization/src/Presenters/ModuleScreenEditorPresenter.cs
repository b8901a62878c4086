/*
 * Wraps an IVisualizationItemView as an editor presenter. The document and title come from the
 * view, and selection changes are forwarded to the base presenter. The view itself, cast to
 * Control, is the content.
 */
using System.Windows.Forms;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization.Presenters
{
    internal sealed class ModuleScreenEditorPresenter : BaseVisualizationItemEditorPresenter
    {
        private Control _content;
        private readonly IVisualizationItemView _editorView;

        public override IDocument Document => _editorView.Document;

        public override string Title => _editorView.Document.Title;

        public ModuleScreenEditorPresenter(IVisualizationItemView editorView, IHostContract host)
            : base(host)
        {
            _editorView = editorView;
            _editorView.SelectionChanged += (a, b) => OnVisualizationItemViewSelectionChanged(_editorView.GetSelectedElements());
        }

        internal override Control GetContent()
        {
            // Cached after the first call. The cast throws if the view is not a Control.
            return _content ?? (_content = (Control)_editorView);
        }
    }
}
