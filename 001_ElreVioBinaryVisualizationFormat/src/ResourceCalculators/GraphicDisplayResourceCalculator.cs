/*
 * Estimates how much RAM a graphic display needs for a visualization. Each screen costs a fixed
 * 284 bytes plus the sum of its controls' costs. Each distinct bound variable adds 20 bytes.
 * Control costs come from a table keyed on the control's full type name, and dynamic text grows
 * with its string count. A single control of a type not in the table makes the whole calculation
 * throw NotSupportedException.
 */
using ElreVio.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.BinaryVisualizationFormat.ResourceCalculators
{
    internal class GraphicDisplayResourceCalculator : IDisplayResourceCalculator
    {
        private const int _variableBindingSize = 20;

        private const int _screenSize = 284;

        public int CalculateRamUsage(IVisualizationRoot root)
        {
            // The screens are put into a list because both helpers enumerate them, so both passes
            // see the same screens.
            var l_screens = root.Screens.ToList();

            return CalculateScreensSize(l_screens) + CalculateVariablesSize(l_screens);
        }

        private static int CalculateVariablesSize(List<IGraphicScreen> screens)
        {
            // Variables are de-duplicated by Id, so a variable bound on several screens counts
            // once. For example, 3 distinct ids give 3 * 20 = 60.
            return screens.SelectAllBindedVariables().Select(v => v.Id).Distinct().Count() * _variableBindingSize;
        }

        private int CalculateScreensSize(IEnumerable<IGraphicScreen> screens)
        {
            // For example, a screen holding one label and one indication costs 88 + 80 + 284 =
            // 452.
            return screens.Select(s => CalculateControlsSize(s.ControlElements) + _screenSize).Sum();
        }

        private int CalculateControlsSize(IEnumerable<IControl> controls)
        {
            return controls.Select(ControlSize).Sum();
        }

        private int ControlSize(IControl control)
        {
            switch (control.Name)
            {
                case "ElreVio.LibraryGraphDisplay.Models.LabelModel":
                    return 88;
                case "ElreVio.LibraryGraphDisplay.Models.DynamicTextModel":
                    return CalculateDynamicTextControlSize(control);

                case "ElreVio.LibraryGraphDisplay.Models.IndicationModel":
                    return 80;

                case "ElreVio.LibraryGraphDisplay.Models.IntegerEditorModel":
                    return 564;

                case "ElreVio.LibraryGraphDisplay.Models.FloatEditorModel":
                    return 676;

                case "ElreVio.LibraryGraphDisplay.Models.BarModel":
                    return 92;

                case "ElreVio.LibraryGraphDisplay.Models.TimeModel":
                    return 552;

                case "ElreVio.LibraryGraphDisplay.Models.IpModel":
                    return 444;

                default:
                    // Unknown control types are not given a default size; the type name becomes
                    // the exception message.
                    throw new NotSupportedException(control.Name);
            }

            int CalculateDynamicTextControlSize(IControl c)
            {
                // The Strings property must exist and hold an IDynamicStringGroup; if it is
                // missing or of another type, the method throws.
                var groups = c.Properties.FirstOrDefault(p => p.Name == "Strings")?.Value as IDynamicStringGroup;
                if (groups == null)
                    throw new NotSupportedException($"{c.Name} lacks Strings property");

                // For example, 3 strings give 284 + 3 * 24 = 356.
                return _screenSize + groups.Strings.Count() * 24;
            }
        }
    }
}
