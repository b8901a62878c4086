/*
 * Empty abstract base type with no members of its own.
 */
namespace ElreVio.Visualization
{
    public abstract class BaseElementSnapshot
    { }
}
