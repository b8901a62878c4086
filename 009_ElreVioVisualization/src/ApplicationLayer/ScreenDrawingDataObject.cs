/*
 * Holds copied control elements together with the variables they use, copied into arrays at
 * construction; a null sequence makes ToArray throw ArgumentNullException.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.Visualization.Elements.ElementProperties;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.ApplicationLayer;

/// <summary>
/// Объект, содержащий данные о скопированных элементах в другой экран
/// </summary>
public class ScreenDrawingDataObject
{
    public ControlElement[] Elements { get; }

    public IVariableDescriptor[] Variables { get; }


    public ScreenDrawingDataObject(IEnumerable<ControlElement> elements, IEnumerable<IVariableDescriptor> variables)
    {
        Elements = elements.ToArray();
        Variables = variables.ToArray();
    }
}
