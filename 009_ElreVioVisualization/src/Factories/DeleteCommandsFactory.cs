/*
 * Adds a Delete command for shapes to the context menu chain. The command is built once and
 * cached, and each click deletes the view's current selection through RemoveElements.
 */
using System.Collections.Generic;
using ElreVio.Visualization.Properties;
using Nevron.Diagram;
using Nevron.Diagram.Batches;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.Factories
{
    internal sealed class DeleteCommandsFactory(NView view, ContextCommandsFactory nextFactory = null) : ContextCommandsFactory(nextFactory)
    {
        private readonly NView _view = view;

        private NCommand _commandDelete;
        
        protected override IEnumerable<NCommand> GetContextCommands(INElement element)
        {
            if (element is NShape)
            {
                if (_commandDelete == null)
                {
                    var commandDeleteProperties = new NCommandProperties { Text = Resources.String27 };
                    commandDeleteProperties.ImageInfo.Image = Owen.ExternalInterfaces.Properties.Resources.Delete_16;

                    _commandDelete = new NCommand(commandDeleteProperties);
                    _commandDelete.Click += (a, b) => RemoveElements(_view.Selection.Nodes, _view);
                }

                yield return _commandDelete;
            }
        }

        /// <summary>
        /// Wraps the nodes in an NBatchDelete on the view's document and deletes them only when
        /// CanDelete allows it. The view must be an NDrawingView, or the cast throws
        /// InvalidCastException.
        /// </summary>
        internal static void RemoveElements(NNodeList nodes, NView view)
        {
            var deleteAction = new NBatchDelete(((NDrawingView) view).Document, nodes);
            if (deleteAction.CanDelete(false))
                deleteAction.Delete(false);
        }
    }
}
