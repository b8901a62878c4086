/*
 * Gives a shape a right-click context menu. The constructor fills a menu with the given commands
 * and hooks the parent shape's MouseUp, so no further calls are needed.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows.Forms.Integration;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization
{
   internal sealed class ContextMenuDecorator : BaseElementDecorator
   {
      #region Fields

      [NonSerialized]
      private NContextMenu menu;

      #endregion // Fields

      #region Constructors

      internal ContextMenuDecorator(NShape parent, NDrawingDocument document, NCommand[] commands)
      {
         menu = new NContextMenu();
         menu.Commands.AddRange(commands);

         // The lambda keeps the menu alive for as long as the shape holds this subscription.
         // Releases of any button other than the right one are ignored.
         parent.MouseUp += args =>
         {
            if (args.Button != System.Windows.Forms.MouseButtons.Right)
            {
               return;
            }

            menu.Show(System.Windows.Forms.Cursor.Position);
         };
         
      }

      #endregion // Constructors
   }
}
