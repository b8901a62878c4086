// Stand-in for Nevron's document element: a node with an identity.
using System;

namespace Nevron.Dom
{
    public interface INElement : INNode
    {
        Guid UniqueId { get; }
    }
}
