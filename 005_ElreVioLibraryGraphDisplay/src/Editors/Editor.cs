using System;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Factories;
using ElreVio.LibraryGraphDisplay.Persistency;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// The editor of one screen: its view model and view are made when the editor is first shown.
    /// </summary>
    public class Editor : IGraphicEditor
    {
        private readonly IGraphicScreen _screen;
        private readonly IHost _host;
        private readonly IVariablesReferencesManager _manager;
        private readonly IPersistencyModelSerializer _serializer;
        private IVisualEditorViewModel _viewModel;
        private object _view;
        private double _scale = 1;

        public Editor(IGraphicScreen screen, IHost host, IVariablesReferencesManager manager, IPersistencyModelSerializer serializer)
        {
            _screen = screen ?? throw new ArgumentNullException(nameof(screen));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _manager = manager;
            _serializer = serializer;
        }

        /// <summary>
        /// Made once; reading the view also makes the view model.
        /// </summary>
        public object View => _view ??= ViewModel.View;

        public double Scale
        {
            get => _scale;
            set
            {
                // Kept while there is no view model, so the view model gets it on creation. After
                // that it is forwarded.
                _scale = value;
                if (_viewModel != null)
                    _viewModel.Scale = value;
            }
        }

        /// <summary>
        /// Made on first use, together with the view.
        /// </summary>
        private IVisualEditorViewModel ViewModel => _viewModel ??= CreateViewModel();

        /// <summary>
        /// Shows the editor in the host, for the tree node of its screen.
        /// </summary>
        public void Open(Guid treeNode) => ((IEditorHost)_host).OpenEditor(View, Scale, treeNode, _screen.Id);

        private IVisualEditorViewModel CreateViewModel()
        {
            // The host must also be an IEditorHost, or the cast throws.
            var viewModel = EditorViewModelFactory.CreateViewModel(_screen, (IEditorHost)_host, _host, _manager, _serializer);
            // Applies a zoom set before the view model existed.
            viewModel.Scale = _scale;
            return viewModel;
        }
    }
}
