using System.Collections.Generic;
using System.Windows.Forms;
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using Nevron.UI.WinForm.Controls;
using Owen.General.Interfaces;

namespace ElreVio.Visualization.Managers
{
    /// <summary>
    /// The screens manager panel: the tree of loops and screens (with its toolbar and help label) above the
    /// property grid of the node selected; the host's calls go to its presenter.
    /// </summary>
    internal sealed class ScreensManagerView : UserControl, IScreensManagerView
    {
        private readonly IScreensManagerPresenter _presenter;
        private readonly ToolStrip _toolbar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, LayoutStyle = ToolStripLayoutStyle.Flow, CanOverflow = false };

        public ScreensManagerView(IScreensManagerPresenter presenter)
        {
            _presenter = presenter;
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 250 };
            foreach (var control in presenter.VisualizationItemView)
            {
                split.Panel1.Controls.Add(control);
            }
            split.Panel1.Controls.Add(_toolbar);
            presenter.PropertyView.Dock = DockStyle.Fill;
            split.Panel2.Controls.Add(presenter.PropertyView);
            Controls.Add(split);
        }

        public void ResetData()
        {
            _presenter.ResetData();
            FillInToolbar();
        }

        public void ShowDefaultPage() => _presenter.ShowDefaultPage();

        /// <summary>Every node placed in the tree (groups and screens at any depth), as the references look them up.</summary>
        public IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions() => _presenter.GetTreeNodeDescriptions().GetAllTreeNodeDescriptions();

        public IEnumerable<byte> Serialize(ISerializeCommandProcessor commandProcessor) => _presenter.Serialize(commandProcessor);

        public void Deserialize(IEnumerable<byte> data, IDeserializeCommandProcessor commandProcessor)
        {
            _presenter.Deserialize(data, commandProcessor);
            FillInToolbar();
        }

        public IVisualObject AnaliseVisualization(IBuilderFacade buildingFacade) => _presenter.AnaliseVisualization(buildingFacade);

        public int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData) => _presenter.GetAllocatedSize(visualizationData, constantData);

        /// <summary>The tree's toolbar commands, which a graphic display's module gives with its tree (loaded or opened).</summary>
        private void FillInToolbar()
        {
            _toolbar.Items.Clear();
            _presenter.FillInToolbar(new NCommandCollection(_toolbar.Items));
            _toolbar.Visible = _toolbar.Items.Count > 0;
        }
    }
}
