/*
 * Contributes Copy and Paste commands to a diagram context menu as one link of the
 * ContextCommandsFactory chain. The constructor requires the view to implement ICopyPaste. Both
 * commands are created lazily on first request, cached in fields and reused, and their clicks go
 * to the view's CopyFromDocument and PasteToDocument.
 */
using System.Collections.Generic;
using ElreVio.Visualization.Properties;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.Factories
{
    internal sealed class CopyPasteCommandsFactory : ContextCommandsFactory
    {
        private readonly NView view;
      
        private NCommand commandCopy;
        private NCommand commandPaste;

        /// <summary>
        /// Создает новый экземпляр класса <see cref="CopyPasteCommandsFactory"/>.
        /// </summary>
        /// <exception cref="System.NotSupportedException">Вид элементов не поддерживает вставку элементов из буффера</exception>
        public CopyPasteCommandsFactory(NView view, ContextCommandsFactory nextFactory = null) :
            base(nextFactory)
        {
            this.view = view;

            // Rejecting the view here means the casts to ICopyPaste inside the click handlers
            // cannot fail later.
            if (!(view is ICopyPaste))
                throw new System.NotSupportedException(string.Format(Owen.ExternalInterfaces.Properties.Resources.InterfaceNotImplement, "view", nameof(ICopyPaste) + "."));
        }

        protected override IEnumerable<NCommand> GetContextCommands(INElement element)
        {
            // Copy is offered only for shapes, and only when the view reports the current
            // selection as copyable; the cached command is re-enabled if it was disabled. Paste is
            // yielded for every element.
            if (element is NShape && view.CanCopy(view.Selection.Nodes))
            {
                // Если еще не создано, то создаем
                if (commandCopy == null)
                {
                    var commandCopyProperties = new NCommandProperties { Text = Resources.CopyString };
                    commandCopyProperties.ImageInfo.Image = Owen.ExternalInterfaces.Properties.Resources.Copy_16;

                    commandCopy = new NCommand(commandCopyProperties);
                    commandCopy.Click += (a, b) => ((ICopyPaste)view).CopyFromDocument();
                }

                // Если не активна, то активируем
                if (commandCopy.Enabled == false)
                    commandCopy.Enabled = true;

                yield return commandCopy;
            }

            if (commandPaste == null)
            {
                var commandPasteProperties = new NCommandProperties { Text = Resources.PasteString };
                commandPasteProperties.ImageInfo.Image = Owen.ExternalInterfaces.Properties.Resources.Paste_16;

                commandPaste = new NCommand(commandPasteProperties);
                // The async lambda makes the handler async void, so the menu click returns before
                // pasting finishes.
                commandPaste.Click += async (a, b) => await ((ICopyPaste)view).PasteToDocument();
                commandPaste.Enabled = true;
            }

            yield return commandPaste;
        }
    }
}
