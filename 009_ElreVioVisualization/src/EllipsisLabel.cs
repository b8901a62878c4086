/*
 * Paints a shape's title as a single line under the shape and cuts off text that is too long with
 * an ellipsis. Paint takes its color and alignment from the label style, or uses black and
 * centered when there is no style. It then draws the text once for each view of the anchor shape's
 * drawing, and uses the view's selected-text color when the shape is selected there.
 */
using System;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization
{
   [Serializable]
   internal sealed class EllipsisLabel : NBoundsLabel
   {
      #region Constructors

      public EllipsisLabel(string text, Guid anchorUniqueId, NMargins margins) : base(text, anchorUniqueId, margins) { }

      public EllipsisLabel() { }

      #endregion // Constructors

      #region Methods

      public override void Paint(NPaintContext context)
      {
         System.Drawing.Color color;
         System.Drawing.StringAlignment textAlign;
         var graphics = new NGraphics(context);
         if (Style != null)
         {
            NTextStyle textStyle = Style.TextStyle;
            if (textStyle != null && textStyle.FillStyle != null)
            {
               color = textStyle.FillStyle.GetPrimaryColor().ToColor();
               // The style's vertical alignment sets the string format's Alignment: Bottom gives
               // Far, Top gives Near, and any other value gives Center.
               switch (textStyle.StringFormatStyle.VertAlign)
               {
                  case Nevron.VertAlign.Bottom:
                     textAlign = System.Drawing.StringAlignment.Far;
                     break;
                  case Nevron.VertAlign.Top:
                     textAlign = System.Drawing.StringAlignment.Near;
                     break;
                  default:
                     textAlign = System.Drawing.StringAlignment.Center;
                     break;
               }
            }
            else
            {
               color = System.Drawing.Color.Black;
               textAlign = System.Drawing.StringAlignment.Center;
            }
         }
         else
         {
            color = System.Drawing.Color.Black;
            textAlign = System.Drawing.StringAlignment.Center;
         }

         NModel anchorShape = Shape;
         var rect = anchorShape.Bounds;
         // The text is drawn per view because the selection, and so the brush color, can differ
         // between views.
         foreach (NDrawingView view in anchorShape.Drawing.Views)
         {
            using (var brush = new System.Drawing.SolidBrush(view.Selection.Nodes.Exist(item => item == anchorShape) ? view.InteractiveAppearance.SelectedTextFillStyle.GetPrimaryColor().ToColor() : color))
            {
               // The layout box starts at the bottom edge of the shape's bounds, is as wide as the
               // shape and is 20 units high. For bounds (0, 0, 110, 60) the text sits in the strip
               // from y 60 to 80. NoWrap with EllipsisCharacter keeps it to one trimmed line.
               graphics.DeviceGraphics.DrawString(Text, view.Font, brush, new System.Drawing.RectangleF((float)rect.X, (float)(rect.Y + rect.Height), (float)rect.Width, 20), new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap) { Trimming = System.Drawing.StringTrimming.EllipsisCharacter, LineAlignment = System.Drawing.StringAlignment.Center, Alignment = textAlign });
            }
         }
      }

      #endregion // Methods
   }
}
