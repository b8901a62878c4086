/*
 * Copies a connector between two shapes, identified by their ids, into plain store fields and
 * back. Its control points are stored as System.Drawing.PointF, and its direction as an int, so
 * the model holds only simple serializable values. CreateSnapshot turns each point back into an
 * NPointF.
 */
using System;
using System.Linq;
using ElreVio.Visualization.Elements.Transitions;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.LoopAggregate;

public class ConnectorStoreModel
{
    public Guid UniqueId { get; init; }
    public string Name { get; init; }
    public float MiddleControlPointOffset { get; init; }
    public Guid FromShapeUId { get; init; }
    public Guid ToShapeUId { get; init; }
    public int Direction { get; init; }
    public System.Drawing.PointF[] Points { get; init; }

    internal static ConnectorStoreModel From(ConnectorSnapshot snapshot) =>
        new ConnectorStoreModel
        {
            UniqueId = snapshot.UniqueId,
            Name = snapshot.Name,
            MiddleControlPointOffset = snapshot.MiddleControlPointOffset,
            FromShapeUId = snapshot.FromShapeUId,
            ToShapeUId = snapshot.ToShapeUId,
            Direction = (int)snapshot.Direction,
            Points = snapshot.Points.Select(item => item.ToPointF()).ToArray()
        };

    public ConnectorSnapshot CreateSnapshot()
    {
        return new ConnectorSnapshot(
            UniqueId,
            Name,
            MiddleControlPointOffset,
            FromShapeUId,
            ToShapeUId,
            (TransitionDirection)Enum.ToObject(typeof(TransitionDirection), Direction),
            Points.Select(item => new Nevron.GraphicsCore.NPointF(item)));
    }
}
