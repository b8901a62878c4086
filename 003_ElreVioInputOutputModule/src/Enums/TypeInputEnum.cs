/*
 * Two input kinds, Analogue and Discret, each labelled by a resource description.
 */
using ElreVio.InputOutputModule.Properties;

namespace ElreVio.InputOutputModule.Enums
{
    public enum TypeInputEnum
    {
        [MyDescription(nameof(Resources.String4))]
        Analogue,
        [MyDescription(nameof(Resources.String3))]
        Discret
    }
}
