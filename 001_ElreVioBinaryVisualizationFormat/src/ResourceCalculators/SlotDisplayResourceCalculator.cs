/*
 * Estimates slot display RAM as the size of the largest single screen, not the sum over screens. A
 * screen's size is the cost of its interactive elements plus 48 bytes per transition. Control
 * costs come from a type-name table in which unknown types fall back to 88 rather than failing.
 */
using ElreVio.GraphicInterfaces;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.BinaryVisualizationFormat.ResourceCalculators
{
    internal class SlotDisplayResourceCalculator : IDisplayResourceCalculator
    {
        private const int TransitionSize = 48;

        public int CalculateRamUsage(IVisualizationRoot root)
        {
            // No screens yields zero usage.
            return root.Screens.Select(CalculateScreenSize).DefaultIfEmpty(0).Max();
        }

        public static int CalculateScreenSize(IGraphicScreen screen)
        {
            // Only InteractiveElements are counted here. For example, one toggle and two
            // transitions give 32 + 2 * 48 = 128.
            return CalculateControlsSize(screen.InteractiveElements) + CalculateTransitionsSize(screen.Transitions);
        }

        public static int CalculateControlsSize(IEnumerable<IControl> controls)
        {
            return controls.Select(c => GetControlSize(c.Name)).Sum();
        }

        public static int CalculateTransitionsSize(IEnumerable<ITransition> transitions)
        {
            return transitions.Count() * TransitionSize;
        }

        private static int GetControlSize(string type)
        {
            switch (type)
            {
                case "ElreVio.LibraryGraphDisplay.Models.ButtonModel":
                    // Buttons add nothing; only their transitions, counted separately, cost
                    // memory.
                    return 0;
                case "ElreVio.LibraryGraphDisplay.Models.ToggleModel":
                    return 32;
                default:
                    return 88;
            }
        }
    }
}
