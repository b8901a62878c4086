/*
 * Validates the display width of an integer/float input element as one link of a validator chain.
 * It checks the width against a range for the bound variable type and against the display width.
 * It then lowers a fixed decimal-places value that no longer fits. Failures throw
 * ArgumentException with a resource message.
 */
using System;
using System.Diagnostics.Contracts;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Enums;
using ElreVio.Visualization.Properties;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
   [Serializable]
   internal sealed class ValidatorIntFloatWidth : BasePropertyValidator
   {
      #region Constants

      internal const int MinFloatTotalSigns = 4;
      internal const int MaxFloatTotalSigns = 9;
      internal const int MinIntegerTotalSigns = 1;
      internal const int MaxIntegerTotalSigns = 11;

      #endregion // Constants

      #region Constructors

      public ValidatorIntFloatWidth(BasePropertyValidator next) : base(next) { }

      #endregion Constructors

      #region Methods

      protected override void CheckValue(ref object elementLength, ControlElement parent)
      {
         var element = parent as ElementIntFloatInput;
         if (null == element)
         {
            throw new ArgumentException(string.Format(Resources.TypeNotSupported, parent.GetType()));
         }

         var variableType = (BindingVariableType)Convert.ToByte(((PropertyConstantEnum<BindingVariableType>)element.GetProperty("VariableType")).Value);
         // Convert.ToByte throws OverflowException for values outside 0 to 255. minimumWidth keeps
         // the entered width, before the float adjustment.
         var widthOnCanvas = Convert.ToByte(elementLength);
         var minimumWidth = widthOnCanvas;

         if (variableType == BindingVariableType.Float)
         {
            // For floats the limits 4 to 9 apply to the width plus 2, so the entered width must be
            // 2 to 7, the numbers the error message reports.
            widthOnCanvas += 2; // для знаков после запятой
            if (widthOnCanvas < MinFloatTotalSigns || widthOnCanvas > MaxFloatTotalSigns)
            {
               throw new ArgumentException(string.Format(Resources.SymbolCountError, MinIntegerTotalSigns + 1, MaxFloatTotalSigns - 2));
            }
         }
         else if (variableType == BindingVariableType.Integer)
         {
            if (widthOnCanvas < MinIntegerTotalSigns || widthOnCanvas > MaxIntegerTotalSigns)
            {
               throw new ArgumentException(string.Format(Resources.SymbolCountError, MinIntegerTotalSigns, MaxIntegerTotalSigns));
            }
         }

         // The adjusted width must fit the display: a float width of 5 becomes 7 and needs a
         // display width of at least 7. Other variable types skip the range checks but still face
         // this one.
         BaseDisplayDescriptor descriptor = parent.Display.DisplayDescriptor;
         if (widthOnCanvas > descriptor.Width)
         {
            throw new ArgumentException(Resources.OutOfCanvas);
         }

         var decimalPlaces = (PropertyDecimalPlaces)element.GetProperty("DecimalPlaces");
         if (decimalPlaces.Auto)
         {
            return;
         }

         var decimalPlacesValue = Convert.ToByte(decimalPlaces.Value);
         // Fixed decimal places may be at most the entered width minus one. Width 3 with 4 places
         // sets the places to 2 and raises a property change.
         if (decimalPlacesValue <= minimumWidth - 1)
         {
            return;
         }

         decimalPlaces.SetValue(minimumWidth - 1, false);
         parent.OnPropertyChanged(decimalPlaces.Name);
      }

      #endregion // Methods
   }
}
