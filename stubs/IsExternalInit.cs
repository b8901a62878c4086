// Stand-in for the .NET 5 type that C# needs for `init` accessors; net48 lacks it.
namespace System.Runtime.CompilerServices
{
    internal static class IsExternalInit
    {
    }
}
