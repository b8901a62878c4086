/*
 * Hosts a visualization editor document inside WinForms and answers the host's editor calls by
 * sending commands to the visualization module. Each zoom call first sends SetEditorScaleCommand
 * and throws if it failed, then stores the value in ScaleValue, which raises ScaleChanged. Library
 * groups are fetched through GetLibraryComponentsCommand and translated for the host. When the
 * view is activated, the document's stored selected property is re-published to the host.
 */
using System;
using System.Collections.Generic;
using ElreVio.Visualization.ApplicationLayer.ContainersVer2;
using ElreVio.Visualization.Domain.ContainersVer2.Editor;
using ElreVio.Visualization.Infrastructure.ContainersVer2;
using CommandProcessor;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using Owen.General.Interfaces;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.CommandResults;

namespace ElreVio.Visualization.Infrastructure.Adapters.ContainersVer2
{
    internal sealed class VisualizationItemEditorAdapter :
        System.Windows.Forms.Integration.ElementHost,
        IVisualizationItemView,
        IDocumentContainer,
        IEditorController,
        IDocumentContainerWithLibraryComponents,
        IActivatedView
    {
        private readonly ICommandProcessor _visualizationModule;
        private readonly ILibraryFactory _libraryFactory;
        private readonly IHostContract _host;
        private readonly Document _editorDocument;
        /// <summary>
        /// Starts at 0 until a scale is set.
        /// </summary>
        private float _scaleValue;
        public Guid TreeNodeUniqueId { get; }

        public VisualizationItemEditorAdapter(Guid treeNodeUniqueId,
                                              Document document,
                                              ICommandProcessor visualizationModule,
                                              ILibraryFactory libraryFactory,
                                              IHostContract host)
        {
            TreeNodeUniqueId = treeNodeUniqueId;
            _editorDocument = document;
            _visualizationModule = visualizationModule ?? throw new ArgumentNullException(nameof(visualizationModule));
            _libraryFactory = libraryFactory;
            _host = host;
        }

        public IDocument Document => _editorDocument;

        public void InitializeLibrary(Type typeLibraryDocument)
        {
            _libraryFactory.InitializeLibrary(this, typeLibraryDocument);
        }

        /// <summary>
        /// A failed command throws, and the result must be a GetLibraryComponentsResult.
        /// </summary>
        public IEnumerable<ILibraryGroupDescriptor> GetLibraryGroupDescriptors()
        {
            var visualizationResult = _visualizationModule.Handle(new GetLibraryComponentsCommand(Document.UniqueId))
                                                          .ThrowIfCommandExecutedWithException();
            var result = visualizationResult.As<GetLibraryComponentsResult>();

            return VisualizationTranslator.FromVisualizationContext(result.LibraryGroupDescriptors);
        }

        public event EventHandler ScaleChanged;
        public event EventHandler SelectionChanged;

        public float ScaleValue
        {
            get => _scaleValue;
            set
            {
                // The difference is rounded to two places. From 1.0, a value of 1.05 gives 0.05
                // and is ignored, while 1.1 gives 0.1 and is stored, raising ScaleChanged.
                if (Math.Round(Math.Abs(ScaleValue - value), 2) < 0.1)
                    return;

                _scaleValue = value;
                ScaleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The command is sent first, so a failure throws before the local scale changes. The
        /// method returns true whenever it returns.
        /// </summary>
        public bool Zoom(float scaleValue)
        {
            _visualizationModule.Handle(new SetEditorScaleCommand(scaleValue, Document.UniqueId))
                                .ThrowIfCommandExecutedWithException();
            ScaleValue = scaleValue;
            return true;
        }

        /// <summary>
        /// Steps 0.1 below the current value, with no lower bound here.
        /// </summary>
        public bool ZoomOut()
        {
            var newValue = ScaleValue - 0.1f;
            _visualizationModule.Handle(new SetEditorScaleCommand(newValue, Document.UniqueId))
                                .ThrowIfCommandExecutedWithException();
            ScaleValue = newValue;
            return true;
        }

        /// <summary>
        /// Steps 0.1 above the current value, so the setter's 0.1 threshold still accepts the
        /// change.
        /// </summary>
        public bool ZoomIn()
        {
            var newValue = ScaleValue + 0.1f;
            _visualizationModule.Handle(new SetEditorScaleCommand(newValue, Document.UniqueId))
                                .ThrowIfCommandExecutedWithException();
            ScaleValue = newValue;
            return true;
        }

        public IEnumerable<ISelectableElement> GetSelectedElements()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Nothing is sent when no element has been selected in this document.
        /// </summary>
        public void OnActivatedView()
        {
            if (_editorDocument.SelectedElementProperty != null)
            {
                _host.SelectPropertyElement(_editorDocument.SelectedElementProperty);
            }
        }

        public void OnDeactivatedView()
        {
            // no impl
        }
    }
}
