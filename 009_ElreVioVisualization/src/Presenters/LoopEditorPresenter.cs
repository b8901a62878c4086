/*
 * Presenter for a loop's diagram editor that wires a LoopDrawingView and its document to the loop
 * view model, the visualization tree and the host. View selection goes to the base presenter, and
 * child-list changes refresh the view. Double-clicking a screen shape opens that screen, removed
 * screen shapes are reported through ScreenSchapeRemoved, and document modifications mark the
 * project modified. DetachFromAllEvents undoes the constructor's subscriptions.
 */
using System;
using System.Linq;
using ElreVio.Visualization.Entities;
using ElreVio.Visualization.Properties;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;


namespace ElreVio.Visualization.Presenters
{
	internal sealed class LoopEditorPresenter : BaseVisualizationItemEditorPresenter
	{
		public event Action<object, ScreenBaseShape> ScreenSchapeRemoved;

		private readonly LoopViewModel _loopViewModel;
		private readonly LoopDrawingView _loopDrawingView;
		private readonly VisualizationTree _visualizationTree;
		private readonly NDrawingDocument _loopDrawingDocument;
		public LoopEditorPresenter(LoopViewModel loopViewModel, LoopDrawingView loopDrawingView, VisualizationTree visualizationTree, IHostContract host) : base(host)
		{
			_loopViewModel = loopViewModel;
			_loopDrawingView = loopDrawingView;
			_visualizationTree = visualizationTree;
			_loopDrawingDocument = loopDrawingView.Document;
			// A view without a document is rejected before any handler is attached, so a failed
			// construction leaves no subscriptions behind.
			if (_loopDrawingDocument == null)
			{
				
				throw new InvalidOperationException();
			}
			_loopDrawingView.SelectionChanged += OnLoopDrawingViewSelectionChanged;
			_loopViewModel.Children.ListChanged += OnLoopChildrenListChanged;
			NDocumentEventSinkService eventSinkService = _loopDrawingDocument.EventSinkService;
			eventSinkService.NodeRemoved += OnEventSinkServiceNodeRemoved;
			eventSinkService.NodeDoubleClick += OnEventSinkServiceNodeDoubleClick;
			_loopDrawingDocument.Modified += OnLoopDrawingDocumentModified;
		}
		/// <summary>
		/// Casts the host to IProjectModifier, so with a host lacking that interface each document
		/// change throws InvalidCastException.
		/// </summary>
		private void OnLoopDrawingDocumentModified(NDocumentEventArgs args)
		{
			((Owen.ExternalInterfaces.Interfaces.IProjectModifier)_host).SetModifiedProject();
		}
		/// <summary>
		/// Must mirror the constructor's subscriptions; the view, view model and document keep
		/// delegates to this presenter until these handlers are removed.
		/// </summary>
		internal void DetachFromAllEvents()
		{
			_loopViewModel.Children.ListChanged -= OnLoopChildrenListChanged;
			_loopDrawingView.SelectionChanged -= OnLoopDrawingViewSelectionChanged;
			NDocumentEventSinkService eventSinkService = _loopDrawingDocument.EventSinkService;
			eventSinkService.NodeRemoved -= OnEventSinkServiceNodeRemoved;
			eventSinkService.NodeDoubleClick -= OnEventSinkServiceNodeDoubleClick;
			_loopDrawingDocument.Modified -= OnLoopDrawingDocumentModified;
		}
		private void OnEventSinkServiceNodeDoubleClick(NNodeViewEventArgs args)
		{
			// Only screen shapes react. The shape is mapped back to its screen view model before
			// the tree opens it for editing.
			ScreenBaseShape screenBaseShape = args.Node as ScreenBaseShape;
			if(screenBaseShape == null)
			{
				return;
			}
			_visualizationTree.EditScreen(_loopViewModel.FindScreenViewModel(screenBaseShape));
		}
		private void OnEventSinkServiceNodeRemoved(NChildNodeEventArgs args)
		{
			ScreenBaseShape screenBaseShape = args.Child as ScreenBaseShape;
			if(screenBaseShape == null)
			{
				return;
			}
			// Copying the delegate to a local means a handler removed between the null check and
			// the call cannot cause a null invocation.
			Action<object, ScreenBaseShape> screenSchapeRemoved = ScreenSchapeRemoved;
			screenSchapeRemoved?.Invoke(this, screenBaseShape);
		}
		private void OnLoopDrawingViewSelectionChanged(object sender, EventArgs eventArgs)
		{
			OnVisualizationItemViewSelectionChanged(_loopDrawingView.GetSelectedElements());
		}
		private void OnLoopChildrenListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			_loopDrawingView.SmartRefresh();
		}
		public override string Title
		{
			get
			{
				return string.Format(Resources.LoopEditor, _loopViewModel.Name);
			}
		}
		
		
		public override Owen.ExternalInterfaces.Interfaces.IDocument Document { get; }
		internal override System.Windows.Forms.Control GetContent()
		{
			return _loopDrawingView;
		}
		internal override System.Collections.Generic.IEnumerable<NCommand> GetToolbarCommands()
		{
			NCommand command = new NCommand(new NCommandProperties
			{
				BeginGroup = true,
				TooltipText = Resources.String24
			});
			command.Properties.ImageInfo.Image = Resources.ScreenAdd_16;
			command.Click += delegate
			{
				_visualizationTree.AddNewScreen(_loopViewModel);
			};
			yield return command;
			command = new NCommand(new NCommandProperties
			{
				TooltipText = Resources.String25
			});
			command.Properties.ImageInfo.Image = Resources.ScreenDel_16;
			command.Click += delegate
			{
				// Selected screen shapes are mapped to view models lazily, so FindScreenViewModel
				// runs while RemoveScreenViewModels enumerates the sequence.
				_loopViewModel.RemoveScreenViewModels(_loopDrawingView.Selection.Nodes.OfType<ScreenBaseShape>().Select((ScreenBaseShape item) => _loopViewModel.FindScreenViewModel(item)));
			};
			yield return command;
			// The loop's own add and remove commands come first, then whatever the base presenter
			// contributes.
			foreach (NCommand baseCommand in base.GetToolbarCommands())
			{
				yield return baseCommand;
			}
			yield break;
		}
	}
}
