using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization
{
    /// <summary>An editor tab: the presenter's toolbar above its content.</summary>
    internal sealed class SimpleEditorScreenView : UserControl, IEditorScreenView, IViewPanel, IDocumentContainer
    {
        private readonly ToolStrip _toolbar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };

        public SimpleEditorScreenView(BaseVisualizationItemEditorPresenter presenter)
        {
            Presenter = presenter;
        }

        public BaseVisualizationItemEditorPresenter Presenter { get; }

        public IDocument Document => Presenter.Document;

        public void Initialize()
        {
            var content = Presenter.GetContent();
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            // The presenter's commands become toolbar items.
            new NCommandCollection(_toolbar.Items).AddRange(System.Linq.Enumerable.ToArray(Presenter.GetToolbarCommands()));
            // With no commands the toolbar is hidden.
            _toolbar.Visible = _toolbar.Items.Count > 0;
            // Added after the content, so it docks to the top first and the filled content takes
            // the remaining space.
            Controls.Add(_toolbar);
            Text = Presenter.Title;
        }

        public Control GetMainView() => Presenter.GetContent();
    }
}
