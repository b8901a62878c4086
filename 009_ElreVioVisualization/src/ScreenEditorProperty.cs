using System;

namespace ElreVio.Visualization
{
    /// <summary>A screen as its editor's property grid shows it.</summary>
    internal sealed class ScreenEditorProperty : ScreenBaseProperty
    {
        public ScreenEditorProperty(ScreenDevice screen) : base(screen)
        {
        }
    }
}
