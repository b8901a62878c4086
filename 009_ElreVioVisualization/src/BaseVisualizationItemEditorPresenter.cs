using System.Collections.Generic;
using System.Linq;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Properties;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization
{
    /// <summary>
    /// The presenter of an editor tab: its document, the element selected shown in the host's property panel,
    /// and the undo and redo of the document's history on the tab's toolbar.
    /// </summary>
    public abstract class BaseVisualizationItemEditorPresenter : BaseVisualizationPresenter
    {
        protected BaseVisualizationItemEditorPresenter(IHostContract host) : base(host)
        {
        }

        public abstract IDocument Document { get; }

        /// <summary>The one element selected goes to the host's property panel (none for several or none).</summary>
        protected void OnVisualizationItemViewSelectionChanged(IEnumerable<ISelectableElement> elements)
        {
            var selected = elements.ToList();
            _host.SelectPropertyElement(selected.Count == 1 ? selected[0].GetSelectableElementProperty() : null);
        }

        internal override IEnumerable<NCommand> GetToolbarCommands()
        {
            var history = Document?.GetHistoryService();
            if (history == null)
            {
                yield break;
            }
            var undo = new NCommand(new NCommandProperties { Text = Resources.String10, BeginGroup = true });
            undo.Click += (sender, args) => history.Undo();
            yield return undo;
            var redo = new NCommand(new NCommandProperties { Text = Resources.String11 });
            redo.Click += (sender, args) => history.Redo();
            yield return redo;
        }
    }
}
