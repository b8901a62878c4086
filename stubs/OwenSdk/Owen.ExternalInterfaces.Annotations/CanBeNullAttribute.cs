// Stand-in for the IDE SDK's annotation of a value that may be null.
using System;

namespace Owen.ExternalInterfaces.Annotations
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
