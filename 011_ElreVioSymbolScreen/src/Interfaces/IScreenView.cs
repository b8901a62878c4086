using System.Windows.Forms;
using ElreVio.SymbolScreen.Enums;

namespace ElreVio.SymbolScreen.Interfaces
{
    /// <summary>
    /// The presenter casts this view to Control for Content and Dispose, so every implementation
    /// must derive from Control.
    /// </summary>
    internal interface IScreenView
    {
        /// <summary>
        /// Gets reference to the top control.
        /// </summary>
        Control TopControl { get; }
        
        /// <summary>
        /// Backlight value.
        /// </summary>
        BackLight BackLight { get; set; }

        /// <summary>
        /// LCD brightness value.
        /// </summary>
        int Brightness { get; set; }
        
        /// <summary>
        /// LCD contrast value.
        /// </summary>
        int Contrast { get; set; }
    }
}
