/*
 * Turns a styled diagram element into a push button that opens a command menu. Pressing the mouse
 * inside the element's bounds removes its shadow and shifts it one unit right and down, so it
 * looks pushed in. Releasing inside the bounds shows the menu under the element's bottom-left
 * corner. Releasing outside the bounds, or closing the menu, shifts the element back and restores
 * its shadow. A missing shadow doubles as the pressed flag. The modified-state and undo-history
 * services are paused around these changes, so a click neither marks the document changed nor
 * leaves undo steps.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using Nevron.Diagram;
using Nevron.Diagram.Batches;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using System.ComponentModel;
using ElreVio.Visualization.Properties;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization
{
    internal sealed class ContextMenuDecoratorEx : BaseElementDecorator
    {
        /// <summary>
        /// Built on first use by GetContextMenu and not serialized, so after deserialization the
        /// menu and its event subscriptions are created anew.
        /// </summary>
        [NonSerialized]
        private NContextMenu _menu;
        private readonly ScreenDrawingDocument _document;
        private readonly NCommand[] _commands;
        private readonly Action<CancelEventArgs> _showingMenu;
        private readonly MethodInvoker _closedMenu;
        private readonly BaseElement _parent;
        /// <summary>
        /// Shadow the element had when the decorator was created; StateToUp puts this same instance
        /// back, so shadow changes made while the element is pressed are not kept.
        /// </summary>
        private readonly NShadowStyle _shadowStyle;
        
        internal ContextMenuDecoratorEx(BaseElement parent, ScreenDrawingDocument document, NCommand[] commands, Action<CancelEventArgs> showingMenu = null, 
            MethodInvoker closedMenu = null)
        {
            _document = document;
            _commands = commands;
            _showingMenu = showingMenu;
            _closedMenu = closedMenu;
            _parent = parent;
            // The parent must be an NStyleableElement; any other element makes this cast throw.
            _shadowStyle = ((NStyleableElement)parent).Style.ShadowStyle;
        }

        // метод для получения объекта контекстного меню
        private NContextMenu GetContextMenu()
        {
            // Caches the menu so the Showing and Closed handlers are subscribed only once;
            // building it on every release would stack handlers and run the close callback several
            // times.
            if (_menu is not null)
                return _menu;

            _menu = new NContextMenu();

            _menu.Commands.AddRange(_commands);

            // Passes the CancelEventArgs to the optional callback, which can set Cancel to stop
            // the menu from opening.
            _menu.Showing += (_, e) => _showingMenu?.Invoke(e);
            _menu.Closed += (_, _) =>
            {
                _closedMenu?.Invoke();

                // Runs after the caller's close callback and returns the element to its raised
                // look, whether or not a command was chosen.
                StateToUp();
            };

            return _menu;
        }
        
        internal override void MouseDownHandling(NMouseEventArgs args)
        {
            NStyle style = ((NStyleableElement)_parent).Style;

            // Presses outside the element's bounds are ignored entirely, including by the base
            // handler.
            if (!_parent.Bounds.Contains(args.ScenePoint))            
                return;            
            // A null shadow means the element is already pressed; skipping the shift here stops a
            // second one-unit offset from piling up.
            if (style.ShadowStyle is not null)
            {
                // Throws NotSupportedException when the document has no ModifiedService, because
                // the visual press has to run while that service is paused.
                ModifiedService service = (ModifiedService)_document.GetServiceOfType(typeof (ModifiedService)) 
                                          ?? throw new NotSupportedException(Resources.String33);
                service.Pause(() =>
                              {
                                  style.ShadowStyle = null;
                                  _document.HistoryService.Pause(delegate
                                                                 {
                                                                     var batch = new NBatchTranslate(
                                                                          _parent.Drawing,
                                                                          new NNodeList(new INNode[] { _parent }));
                                                                       // The (1, 1) shift is the pressed offset, and
                                                                       // StateToUp applies the exact opposite (-1, -1), so
                                                                       // the two values must change together.
                                                                       if (batch.CanTranslate(1.0f, 1.0f, true, false))
                                                                           batch.Translate(1.0f, 1.0f, true, false);
                                                                  });
                              });
            }

            base.MouseDownHandling(args);
        }

        internal override void MouseUpHandling(NMouseEventArgs args)
        {
            // A release outside the bounds counts as a cancelled press: the element is raised
            // again and no menu appears.
            if (!_parent.Bounds.Contains(args.ScenePoint))
            {
                StateToUp();
                return;
            }

            // The view must be a ScreenDrawingView; the cast throws otherwise.
            var view = (ScreenDrawingView)args.View;
            
            NMatrix2DF m = view.SceneToDevice;              // перевод в воспомогательные координаты
            NPointF p = m.TransformPoint(_parent.Bounds.LeftBottom);// левый нижний угол щита на экране
            Point scr = view.PointToScreen(new Point((int)p.X, (int)p.Y));// преобразование в экранные координаты
            // The extra pixel places the menu just below the element's lower edge instead of over
            // it.
            GetContextMenu().Show(new Point(scr.X, scr.Y + 1));        // отображение контекстного меню

            base.MouseUpHandling(args);
        }

        private void StateToUp()
        {
            var style = ((NStyleableElement)_parent).Style;

            // Acts only while the element is pressed, so repeated calls, such as a menu close
            // after a release outside the bounds, restore it only once.
            if (style.ShadowStyle is null)
            {
                ModifiedService service = (ModifiedService)_document.GetServiceOfType(typeof(ModifiedService))  
                                          ?? throw new NotSupportedException(Resources.String33);
                service.Pause(() =>
                              {
                                  _document.HistoryService.Pause(delegate
                                                                 {
                                                                     var batch = new NBatchTranslate(_parent.Drawing, new NNodeList(new INNode[] { _parent }));
                                                                     if (batch.CanTranslate(-1.0f, -1.0f, true, false))
                                                                         batch.Translate(-1.0f, -1.0f, true, false);
                                                                 });
                                  // The shadow goes back after the reverse move, mirroring
                                  // MouseDownHandling, which clears the shadow before moving.
                                  style.ShadowStyle = _shadowStyle;
                              });
            }
        }
    }
}
