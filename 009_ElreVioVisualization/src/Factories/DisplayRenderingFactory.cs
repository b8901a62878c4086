/*
 * Picks a rendering for a display descriptor by its exact runtime type. A SymbolsDisplay gets a
 * TextDisplayRendering that draws text with the display's code page. Any other type, including a
 * subclass of SymbolsDisplay, throws NotSupportedException.
 */
using System;
using ElreVio.Visualization.Properties;
using ElreVio.Visualization.Strategies;

namespace ElreVio.Visualization.Factories
{
    internal sealed class DisplayRenderingFactory
    {
        /// <summary>
        /// Создает отрисовку для дисплея
        /// </summary>
        /// <param name="display">Описание дисплея</param>
        internal static DisplayBaseRendering Create(Owen.ProgrammableRelay.BaseDisplayDescriptor display)
        {
            var type = display.GetType();
            if (type == typeof(Owen.ProgrammableRelay.SymbolsDisplay))
            {
                return new TextDisplayRendering(display, new DrawTextCodePageWindows(display.CodePage));
            }
            else
            {
                throw new NotSupportedException(string.Format(Resources.DisplayTypeNotSupported, type));
            }
        }
    }
}
