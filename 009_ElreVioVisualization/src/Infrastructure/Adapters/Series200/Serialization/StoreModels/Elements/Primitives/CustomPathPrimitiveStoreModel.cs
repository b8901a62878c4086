/*
 * Stores a custom path primitive as System.Drawing points plus a byte array of point types,
 * converting the points from and to Nevron NPointF.
 */
using ElreVio.Visualization.Elements.Elements.Primitives;
using Nevron.GraphicsCore;
using System.Drawing;
using System.Linq;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;

public class CustomPathPrimitiveStoreModel : BasePrimitiveStoreModel
{
    public PointF[]? Points { get; init; }

    /// <summary>
    /// From copies this array by reference. System.Text.Json writes a byte array as a Base64
    /// string.
    /// </summary>
    public byte[]? PointTypes { get; init; }

    public override int Discriminator => 2;

    internal static CustomPathPrimitiveStoreModel From(CustomPathPrimitiveSnapshot snapshot)
    {
        return new CustomPathPrimitiveStoreModel
        {
            Points = snapshot.Points.Select(item => item.ToPointF()).ToArray(),
            PointTypes = snapshot.PointTypes
        };
    }

    public CustomPathPrimitiveSnapshot CreatePrimitiveSnapshot() =>
        new(Points!.Select(item => new NPointF(item)), PointTypes!);
}
