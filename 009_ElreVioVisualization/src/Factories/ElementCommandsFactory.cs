/*
 * Adds to the context menu chain the commands that a BaseElement supplies through
 * GetContextMenuCommands; other elements add nothing here, and the chain still continues to the
 * next factory.
 */
using System.Collections.Generic;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization.Factories
{
    internal sealed class ElementCommandsFactory(ContextCommandsFactory nextFactory = null) : ContextCommandsFactory(nextFactory)
    {
        protected override IEnumerable<NCommand> GetContextCommands(INElement element)
        {
            if (!(element is BaseElement baseElement))
                yield break;

            foreach (var item in baseElement.GetContextMenuCommands())
                yield return item;
        }
    }
}
