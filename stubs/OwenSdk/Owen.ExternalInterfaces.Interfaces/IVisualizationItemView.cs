// Stand-in for the IDE SDK's editor view of a visualization document: its document and selected elements.
using System;
using System.Collections.Generic;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IVisualizationItemView
    {
        IDocument Document { get; }

        event EventHandler SelectionChanged;

        IEnumerable<ISelectableElement> GetSelectedElements();
    }
}
