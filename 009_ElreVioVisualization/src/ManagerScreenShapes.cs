/*
 * Maintains the screen shapes on a drawing's active layer and the connector shapes that show
 * transitions between them. Connectors come from one builder per direction, chosen by comparing
 * the vertical positions of the source and target shapes. An existing connector is unprotected and
 * deleted before a new one is built, and the builders' CorrectOffset pass then re-spaces the
 * remaining connectors. Reordering moves screens in fixed vertical steps, then reconnects each
 * moved shape and reruns every builder. Moves and deletions go through Nevron batches, and their
 * success flags decide whether an InvalidOperationException is thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Diagram;
using Nevron.Diagram.Batches;
using Nevron.Dom;
using Nevron.Collections;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Properties;
using Nevron.GraphicsCore;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization
{
    internal sealed class ManagerScreenShapes
    {
        private readonly NDrawingDocument _document;
        internal const float OffsetY = 30.0f;

        /// <summary>
        /// One builder per direction; MoveToPosition and MoveTo pass a lookup into this map to
        /// OptimizeConnect.
        /// </summary>
        private readonly Dictionary<TransitionDirection, ConnectorBaseBuilder> _builders;

        public ManagerScreenShapes(NDrawingDocument document)
        {
            _document = document;
            _builders = new Dictionary<TransitionDirection, ConnectorBaseBuilder>
                        {
                            {TransitionDirection.Down, new ConnectorToDownBuilder(document)},
                            {TransitionDirection.Up, new ConnectorToUpBuilder(document)}
                        };
        }
        
        /// <summary>
        /// The optional connector is passed to each builder's CorrectOffset;
        /// RemoveTransitionConnector passes the one it has just deleted.
        /// </summary>
        internal void RunConnectorBuilders(NShape excludeConnector = null)
        {
            foreach (ConnectorBaseBuilder builder in _builders.Values)            
                builder.CorrectOffset(excludeConnector);            
        }

        /// <summary>
        /// Returns false without deleting anything when the batch refuses the deletion.
        /// </summary>
        private bool RemoveShapes(NNodeList nodes)
        {
            var deleteBatch = new NBatchDelete(_document, nodes);
            if (!deleteBatch.CanDelete(false))
                return false;

            NBatchResult result = deleteBatch.Delete(false);
            return result.Succeeded;
        }

        internal void AddConnector(NShape shape, TransitionToScreen newTransition)
        {
            // The target screen is matched with == against the transition's target value; when no
            // shape shows it, nothing changes, not even the old connector.
            var screenShape = _document.ActiveLayer.Nodes.OfType<ScreenBaseShape>()
                                       .FirstOrDefault(item => item.ScreenProperty.Screen == newTransition.NumberScreen.Value);
            if (screenShape is null)
                return;

            // Any earlier connector group of this transition is removed first, together with its
            // line and label, so that only one connector remains.
            var nodes = new NNodeList(GetConnectorsWithChildren([newTransition]).ToArray());
            if (nodes.Count > 0)
            {
                // Deletion is tried only after protection has been lifted. If protection cannot be
                // lifted, deletion is skipped quietly; if deletion itself fails, an exception is
                // thrown.
                if (RemoveProtection(nodes) && !RemoveShapes(nodes))
                    throw new InvalidOperationException(Resources.ScreenTransitionNotRemoved);
            }

            // Example: a source at Y 200 and a target at Y 50 give Up; equal Y values give Down.
            var direction = shape.Location.Y > screenShape.Location.Y
                                ? TransitionDirection.Up
                                : TransitionDirection.Down;

            NShape connector = _builders[direction].CreateAndConnect(shape, screenShape);
            
            // The transition keeps its connector and direction, so RemoveTransitionConnector can
            // later delete the connector and use the matching builder.
            newTransition.Connector = connector;
            newTransition.Direction = direction;
        }

        internal void RemoveTransitionConnector(TransitionToScreen transition)
        {
            NShape connector = transition.Connector;
            if (connector is null)
                return;
            
            // Protection is lifted on the group and its children, but only the group itself is
            // handed to deletion.
            NNodeList nodes = GetConnectorsWithChildren([transition]).ToNNodeList();

            // Offsets are corrected only on the builder for the transition's direction, and only
            // when both steps succeed.
            if (RemoveProtection(nodes) &&
                RemoveShapes(new NNodeList(new[] { connector })))            
                _builders[transition.Direction].CorrectOffset(connector);            
        }

        /// <summary>
        /// Yields nodes only for connectors that are NGroups with a child list; a transition with
        /// any other kind of connector contributes nothing.
        /// </summary>
        private static IEnumerable<INNode> GetConnectorsWithChildren(IEnumerable<TransitionToScreen> transitions)
        {
            foreach (TransitionToScreen transition in transitions)
            {
                if (transition.Connector is NGroup group && group.Shapes != null)
                {
                    // первым является сам контейнер
                    yield return group;
                    // затем все элементы - т. е. линия и метка
                    foreach (INNode node in group.Shapes)
                        yield return node;
                }
            }
        }

        private bool RemoveProtection(NNodeList nodes)
        {
            var actionBatch = new NBatchAction(_document, nodes);
            if (!actionBatch.CanChangeProtection())
                return false;

            // Replaces the protection of all the nodes with an empty mask in one batch, so the
            // delete that follows is not blocked.
            NBatchResult result = actionBatch.ChangeProtection(new NAbilities(AbilitiesMask.None), false);
            return result.Succeeded;
        }

        internal void MoveToPosition(ScreenBaseShape targetShape, int position)
        {
            if (targetShape.Drawing != _document)
                throw new InvalidOperationException();

            // Positions index into this list, which is sorted with NodeCoordinatesComparer.
            List<ScreenBaseShape> screenBaseShapes = _document.ActiveLayer.Nodes.OfType<ScreenBaseShape>()
                                                              .OrderBy(item => item,
                                                                       NodeCoordinatesComparer.Instance)
                                                              .ToList();

            void UpdateConnectors(NNodeList shapesToMove)
            {
                foreach (ScreenBaseShape shape in shapesToMove)
                {
                    ConnectorBaseBuilder.OptimizeConnect(shape, direction => _builders[direction]);
                }

                RunConnectorBuilders();
            }

            // Asking for the shape's current position does nothing.
            int sourceShapeIndex = screenBaseShapes.IndexOf(targetShape);
            if (sourceShapeIndex == position)
                return;
            
            // Each position step is 90 scene units of vertical movement.
            const float offset = 90.0f;
            var offsetShapes = position - sourceShapeIndex;
            // Moving back, with shapes A, B, C, D, E and D (index 3) sent to position 1:
            // offsetShapes is -2, B and C each move +90, and D moves -180.
            if (offsetShapes < 0)
            {
                var screenShapes = 
                    screenBaseShapes.Skip(position).Take(-offsetShapes).Except([targetShape]).ToNNodeList();

                var successResultOne = Move(screenShapes, offset);
                var successResultTwo = Move(targetShape, offsetShapes * offset);

                // Connectors are refreshed before any exception is thrown, so they follow
                // whichever moves did succeed.
                UpdateConnectors(screenShapes);

                // The first result only matters when there were shapes to shift.
                if (screenShapes.Count > 0 && !successResultOne ||
                    !successResultTwo)
                    throw new InvalidOperationException();
            }
            else
            {
                // Moving forward takes offsetShapes shapes starting at the target and drops the
                // target, so one fewer shape moves. For example, with B (index 1) sent to position
                // 3, only C moves -90 and B moves +90, one step per shape actually shifted.
                var screenShapes =
                    screenBaseShapes.Skip(sourceShapeIndex).Take(offsetShapes).Except([targetShape]).ToNNodeList();

                var successResultOne = Move(screenShapes, -offset);
                var successResultTwo = Move(targetShape, screenShapes.Count * offset);

                UpdateConnectors(screenShapes);

                if (screenShapes.Count > 0 && !successResultOne ||
                    !successResultTwo)
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Moves the shapes vertically by dy, then reconnects each one and reruns every builder
        /// even if the move failed; the return value reports only the move.
        /// </summary>
        internal bool MoveTo(IEnumerable<ScreenBaseShape> shapes, float dy)
        {
            var shapesList = shapes.ToList();
            var success = Move(shapesList.ToNNodeList(), dy);
            foreach (ScreenBaseShape shape in shapesList)
            {
                ConnectorBaseBuilder.OptimizeConnect(shape, direction => _builders[direction]);
            }

            RunConnectorBuilders();
            
            return success;
        }

        /// <summary>
        /// Moves vertically only; returns false when the batch refuses the move or reports that it
        /// failed.
        /// </summary>
        private bool Move(NNodeList shapes, float dy)
        {
            var batchTranslate = new NBatchTranslate(_document, shapes);
            if (!batchTranslate.CanTranslate(0.0f, dy, true, false))
                return false;

            NBatchResult result = batchTranslate.Translate(0.0f, dy, true, false);
            return result.Succeeded;
        }

        private bool Move(INNode shape, float dy) => Move(new NNodeList { shape }, dy);
    }
}
