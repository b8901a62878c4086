/*
 * Moves selected control elements on a screen drawing using hover placeholders. StartMove pauses
 * modified notifications, saves the modified flag, creates a placeholder per selected control,
 * records each control's center offset from the mouse and opens a grouped history transaction.
 * During the move the document positions the placeholders using those offsets. EndMove rolls back
 * on cancel, no mouse travel, a refused target or a failed translation. Otherwise it snaps the
 * selection onto the placeholders' combined bounds, records coordinates and commits. Every path
 * clears the placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Collections;
using Nevron.Diagram;
using Nevron.Diagram.Batches;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;
using ElreVio.Visualization.History;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.History;

namespace ElreVio.Visualization
{
    internal sealed class ScreenMoveTool : NMoveTool
    {
        /// <summary>
        /// Center offset of each moved control from the mouse at move start, e.g. center (120,80)
        /// with mouse (100,70) stores (20,10). It is handed to CheckDragDrop as a per-element
        /// lookup.
        /// </summary>
        private readonly Dictionary<BaseElement, NSizeF> _startOffsetElements;
        private readonly Dictionary<BaseElement, BaseElement> _hoveredElements;
        private readonly BaseHoverElementsBehavior _behaviorHover;
        private bool _savedModified;
        private readonly ModifiedServiceProxy _proxyModifiedService = new();

        internal ScreenMoveTool()
        {
            _behaviorHover = new SymbolsHoverBehavior();
            // With duplication off and the mode fixed to Move, dragging never copies elements.
            AllowDuplication = false;
            _startOffsetElements = [];
            _hoveredElements = [];
            Mode = MoveToolMode.Move;
        }

        /// <summary>
        /// Each mouse step lets the document update the placeholders for the current scene point
        /// before the base tool moves the selection. The check's result is ignored here and matters
        /// only in EndMove.
        /// </summary>
        protected override void Move()
        {
            ((ScreenDrawingDocument)Document).CheckDragDrop(Controller.MouseInfo.ScenePoint, _hoveredElements, el => _startOffsetElements[el]);
            base.Move();
        }

        protected override void EndMove(Boolean commit)
        {
            var modifiedService = _proxyModifiedService.GetService(Document);
            // A cancelled move or no mouse travel means nothing moved. The open transaction is
            // rolled back, the saved modified flag is restored and notifications resume.
            if (!commit || StartMouseInfo.ScenePoint == Controller.MouseInfo.ScenePoint)
            {
                // The base move is ended explicitly only for a cancel. A committed move with no
                // mouse travel skips it.
                if (!commit)
                    base.EndMove(false);
                RemoveHoverElements();
                ((ScreenDrawingDocument)Document).HistoryService.Rollback();
                if (Document.IsModified != _savedModified)
                    Document.IsModified = _savedModified;
                modifiedService.Resume();
                return;
            }

            ScreenDrawingDocument document = (ScreenDrawingDocument)Document;
            // The final check uses the release point and the start offsets, the same inputs Move
            // used.
            if (!document.CheckDragDrop(Controller.MouseInfo.ScenePoint, _hoveredElements, el => _startOffsetElements[el]))
            {
                // Invalid target: the base move is cancelled. The transaction opened in StartMove
                // is rolled back and the saved modified flag is restored.
                base.EndMove(false);
                document.HistoryService.Rollback();
                if (Document.IsModified != _savedModified)
                    Document.IsModified = _savedModified;
                modifiedService.Resume();
            }
            else
            {
                // The combined placeholder bounds give the target rectangle. The selection is
                // shifted so its bounds origin meets that rectangle's origin, e.g. selection at
                // (35,42) and placeholders at (40,40) shift by (5,-2).
                NRectangleF bounds = _hoveredElements.Aggregate(NRectangleF.Empty, (current, item) => current.IsEmpty ? item.Value.Bounds : NRectangleF.Union(current, item.Value.Bounds));
                NBatchTranslate batchTranslate = new(Document, View.Selection.Nodes);
                NTransactionResult batchResult = batchTranslate.Translate(bounds.X - batchTranslate.Bounds.X, bounds.Y - batchTranslate.Bounds.Y, true, false);

                // The base move is ended with commit false in both outcomes. Whether the move
                // stays is decided by the history commit or rollback below.
                base.EndMove(false);
                if (!batchResult.Succeeded)
                {
                    document.HistoryService.Rollback();
                    modifiedService.Resume();
                }
                else
                {
                    // The moved elements' X and Y follow their new cells, in the move's undo step.
                    foreach (var element in View.Selection.Nodes.OfType<ControlElement>())
                    {
                        foreach (var property in new[] { ControlElement.PropertyCoordinateX, ControlElement.PropertyCoordinateY }.Select(element.GetProperty))
                            element.RecordValue(property, property.Value);
                        element.UpdateCoordinates();
                    }
                    document.HistoryService.Commit();
                    modifiedService.Resume();
                    // A change is signalled only after a successful commit, once notifications
                    // have resumed.
                    modifiedService.Signal();
                }
            }
            RemoveHoverElements();
        }

        protected override void StartMove()
        {
            _proxyModifiedService.GetService(Document).Pause();

            // The flag is saved before anything changes, so a rolled-back move can restore it.
            _savedModified = Document.IsModified;
            NPointF scenePoint = Controller.MouseInfo.ScenePoint;
            var document = (ScreenDrawingDocument)Document;
            foreach (INNode item in View.Selection.Nodes)
            {
                if (item is ControlElement element)
                {
                    _hoveredElements[element] = _behaviorHover.CreateHoverElement(document, element);
                    _startOffsetElements[element] = new NSizeF(element.Center.X - scenePoint.X, element.Center.Y - scenePoint.Y);
                }
            }
            // Everything the base move changes from here until EndMove falls into this one
            // transaction, which EndMove commits or rolls back.
            document.HistoryService.StartTransaction(new GroupAction("Move element", Document));
            base.StartMove();
        }

        private void RemoveHoverElements()
        {
            BaseHoverElementsBehavior.RemoveHoverElements((ScreenDrawingDocument)Document, _hoveredElements.Values);
            _hoveredElements.Clear();
            // Offsets are cleared together with the placeholders because both are keyed by the
            // same moved controls.
            _startOffsetElements.Clear();
        }
    }
}
