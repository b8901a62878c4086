/*
 * Resizes selected screen elements through drag handles while hover placeholders show snapped
 * bounds. Activate blanks the selected elements' text while services are paused, pauses modified
 * notifications, creates placeholders and subscribes to the dragged handle's bounds-changing
 * event. Each bounds change is replaced by the document's preferred bounds, which are also copied
 * to the matching placeholder outside history. Deactivate snapshots each element and lets the base
 * tool finish. It then moves each element to its placeholder's position, sets its symbol count
 * from the placeholder bounds and records one resize command per element. Finally it clears the
 * placeholders and signals a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Collections;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using ElreVio.Visualization.History;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.History;
using Nevron.Filters;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization
{
    internal sealed class ToolHandleScreen : NHandleTool
    {
        #region Fields
        private readonly BaseHoverElementsBehavior _behaviorHover;

        /// <summary>
        /// Maps each selected element to its placeholder. The placeholder holds the snapped bounds
        /// that Deactivate applies.
        /// </summary>
        private readonly Dictionary<BaseElement, BaseElement> _hoveredElements;

        private readonly ModifiedServiceProxy _proxyModifiedService = new();
        #endregion

        #region Constructors
        internal ToolHandleScreen()
        {
            _hoveredElements = [];
            _behaviorHover = new SymbolsHoverBehavior();
        }
        #endregion

        #region Methods
        public override void Activate()
        {
            NNodeList selected = View.Selection.Nodes.Filter(new NInstanceOfTypeFilter(typeof(BaseElement)));
            var services = Document.ServiceManager.Services;
            // Services are paused only around the text clearing and restored afterwards from the
            // returned status.
            var status = services.PauseServices().ToArray();
            foreach (NTextPrimitive primitive in selected.ToArray(typeof(BaseElement)).Cast<BaseElement>().SelectMany(item => item.Primitives.Nodes.OfType<NTextPrimitive>()))
                primitive.Text = string.Empty;
            services.ResumeServices(status);
            base.Activate();
            _proxyModifiedService.GetService(Document).Pause();
            var document = (ScreenDrawingDocument)Document;
            foreach (ControlElement element in selected)
                _hoveredElements[element] = _behaviorHover.CreateHoverElement(document, element);
            // Deactivate unsubscribes first, so the handler runs only while the tool is active.
            DraggedHandle.EventSinkService.NodeBoundsChanging += OnEventSinkServiceNodeBoundsChanging;
        }

        private void OnEventSinkServiceNodeBoundsChanging(NNodeBoundsCancelEventArgs args)
        {
            var document = (ScreenDrawingDocument)Document;
            // The requested bounds are replaced by the document's preferred bounds. Writing them
            // back into the event arguments makes the node take the snapped bounds as well.
            NRectangleF newBounds = document.GetPrefferedBounds(args.NewBounds);
            var equalElement = args.Node as INDiagramElement;
            foreach (BaseElement el in View.Selection.Nodes.Filter(new NInstanceOfTypeFilter(typeof(BaseElement))))
            {
                // Only the placeholder of the node whose bounds are changing is updated.
                if (Equals(equalElement.UniqueId, el.UniqueId))
                {
                    var item = _hoveredElements[el];
                    // A width that truncates to zero, e.g. 0.6, leaves the placeholder's bounds
                    // unchanged but still makes it visible.
                    if ((Int32)newBounds.Width > 0)
                        ChangeBounds(item, newBounds, document);
                    if (!item.Visible)
                        item.Visible = true;
                }
            }
            args.NewBounds = newBounds;
        }

        private static void ChangeBounds(INBoundable element, NRectangleF newBounds, NDrawingDocument document)
        {
            // Placeholder resizing is kept out of history. Recording is paused only if it was on,
            // so a manager that was already paused stays paused.
            var historyManager = (HistoryManager)document.GetServiceOfType(typeof(HistoryManager));
            var isRecording = historyManager.Recorded;
            if (isRecording)
                historyManager.Pause();
            element.Bounds = newBounds;
            if (isRecording)
                historyManager.Resume();
        }

        public override void Deactivate()
        {
            DraggedHandle.EventSinkService.NodeBoundsChanging -= OnEventSinkServiceNodeBoundsChanging;
            HistoryManager history = Document.GetServiceOfType(typeof(HistoryManager)) as HistoryManager;
            if (history is null)
                throw new NotSupportedException(string.Format(Owen.ExternalInterfaces.Properties.Resources.ServiceNotFound, nameof(HistoryManager)));
            var modified = _proxyModifiedService.GetService(Document);

            // Each memento is taken before base.Deactivate and before the element is moved and
            // resized below. It becomes the undo state of that element's ResizeCommand.
            Dictionary<BaseElement, Object> dictionary = [];
            foreach (BaseElement item in _hoveredElements.Keys)
                dictionary[item] = item.CreateStateMemento();
            base.Deactivate();
            foreach (KeyValuePair<BaseElement, BaseElement> entry in _hoveredElements)
            {
                BaseElement key = entry.Key;
                var oldBounds = entry.Value.Bounds;
                var newBounds = key.Bounds;
                // History is paused for these direct changes, and afterwards a single
                // ResizeCommand is recorded per element from its saved memento.
                history.Pause();
                // The element is shifted so its origin matches the placeholder's, e.g. placeholder
                // at (40,20) and element at (43,18) give a shift of (-3,2). Its size then comes
                // from SetSymbolCountFromBounds.
                key.Translate(oldBounds.X - newBounds.X, oldBounds.Y - newBounds.Y);
                key.SetSymbolCountFromBounds(oldBounds);
                key.Redraw();
                history.Resume();
                history.Record(new ResizeCommand(key, (StateMemento)dictionary[key]));
            }
            RemoveHoverElements();
            modified.Resume();
            modified.Signal();
        }

        private void RemoveHoverElements()
        {
            BaseHoverElementsBehavior.RemoveHoverElements((ScreenDrawingDocument)Document, _hoveredElements.Values);
            _hoveredElements.Clear();
        }
        #endregion
    }
}
