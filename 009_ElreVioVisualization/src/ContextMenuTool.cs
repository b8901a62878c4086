/*
 * Builds a context menu on each request. When the clicked element is resolved, the factory's
 * commands for it are appended to one reused menu. Showing first clears that menu, runs the base
 * display step, then opens the menu at the cursor only if it holds commands. The menu is disposed
 * together with the view.
 */
using System;
using ElreVio.Visualization.Factories;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Задействует контекстное меню.
    /// </summary>
    internal sealed class ContextMenuTool : NContextMenuTool
    {
        private EventHandler _handlerDisposed;
        private readonly ContextCommandsFactory _factoryCommands;
        private readonly NContextMenu _menu = new NContextMenu();
        
        internal ContextMenuTool(ContextCommandsFactory factoryCommands)
        {
            _factoryCommands = factoryCommands;
        }

        protected override INElement DetermineContextMenuElement(INElement element)
        {
            var result = base.DetermineContextMenuElement(element);
            _menu.Commands.AddRange(_factoryCommands.GetCommands(result));
            return result;
        }

        protected override void ShowContextMenu()
        {
            _menu.Commands.Clear();
            bool isDisposed = false;
            //Выделяем ресурсы для контекстного меню на один раз,
            //затем освобождаем ресурсы при закрытии View
            if (_handlerDisposed == null)
            {
                // The handler is attached on the first show only, and the isDisposed flag keeps
                // the menu from being disposed twice if Disposed is raised again.
                _handlerDisposed = (sender, args) =>
                {
                    if (isDisposed)
                        return;
                    _menu.Dispose();
                    isDisposed = true;
                };
                View.Disposed += _handlerDisposed;
            }
            base.ShowContextMenu();
            if (_menu.Commands.Count > 0)
                _menu.Show(System.Windows.Forms.Cursor.Position);
        }
        
    }
}
