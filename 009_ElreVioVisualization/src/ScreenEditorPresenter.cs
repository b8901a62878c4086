using System.Linq;
using System.Windows.Forms;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Properties;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization
{
    /// <summary>
    /// The editor of one screen: its document in a screen drawing view, the element library of the display in the
    /// host's library browser, the element selected in the host's property panel.
    /// </summary>
    internal sealed class ScreenEditorPresenter : BaseVisualizationItemEditorPresenter
    {
        private readonly ScreenViewModel _screenViewModel;
        private readonly LibraryVisualFactory _libraryFactory;
        private readonly IVisualizationFacade _visualizationFacade;
        private ScreenDrawingView _view;

        public ScreenEditorPresenter(ScreenViewModel screenViewModel, LibraryVisualFactory libraryFactory, IVisualizationFacade visualizationFacade)
            : base(visualizationFacade.Host)
        {
            _screenViewModel = screenViewModel;
            _libraryFactory = libraryFactory;
            _visualizationFacade = visualizationFacade;
        }

        public override string Title => string.Format(Resources.String83, _screenViewModel.Name);

        /// <summary>
        /// Read through ScreenDevice on every call, not cached.
        /// </summary>
        public override IDocument Document => _screenViewModel.ScreenDevice.ScreenDocument;

        internal override Control GetContent()
        {
            // The view is built once; later calls return the same control with its handlers.
            if (_view != null)
            {
                return _view;
            }
            _view = new ScreenDrawingView(_host, _visualizationFacade) { Document = _screenViewModel.ScreenDevice.ScreenDocument };
            // Forwards the selection as ISelectableElement to the property panel.
            _view.Selection.Changed += (sender, args) => OnVisualizationItemViewSelectionChanged(_view.Selection.Nodes.OfType<ISelectableElement>());
            // The library is loaded for the document's runtime type, so its elements match this
            // kind of screen.
            _libraryFactory.InitializeLibrary(null, _screenViewModel.ScreenDevice.ScreenDocument.GetType());
            return _view;
        }
    }
}
