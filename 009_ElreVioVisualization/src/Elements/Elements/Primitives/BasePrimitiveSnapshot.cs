/*
 * Abstract, empty base type for primitive shape snapshots.
 */
namespace ElreVio.Visualization.Elements.Elements.Primitives
{
    public abstract class BasePrimitiveSnapshot
    {
        protected BasePrimitiveSnapshot()
        {
        }
    }
}
