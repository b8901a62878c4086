using _BasePropertyElement = ElreVio.Visualization.Elements.ElementProperties.BasePropertyElement;
using _Label = Nevron.Diagram.NLabel;
using Nevron.GraphicsCore;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.VisualStructures;
using Nevron.Diagram;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.Exceptions;
using ElreVio.Visualization.Elements.ElementProperties;

namespace ElreVio.Visualization
{
    // <summary>
    // Представляет элемент «Переключатель».
    // Позволяет создавать варианты отображения переключателя на дисплее.
    // </summary>
    public sealed class ElementBooleanInputSnapshot : BaseElementSnapshot { }
}
