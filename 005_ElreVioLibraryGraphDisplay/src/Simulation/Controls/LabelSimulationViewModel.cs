/*
 * Label text taken once from the control's "Text" property at construction; a control without that
 * property shows an empty string.
 */
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.GraphicStyles;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls
{
    public class LabelSimulationViewModel : ControlSimulationViewModel
    {
        public LabelSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            Text = control.GetProperty("Text")?.Value.ToString() ?? "";
        }

        public string Text { get; }
    }
}
