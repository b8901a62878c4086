// Stand-in for the vendor library Owen.General's code annotation: the value may be null.
using System;

namespace Owen.General.Annotations
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
