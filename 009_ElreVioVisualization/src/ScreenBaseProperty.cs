using System;

namespace ElreVio.Visualization
{
    /// <summary>What the property grid shows of a screen's shape in the loop diagram: its screen.</summary>
    [Serializable]
    public abstract class ScreenBaseProperty
    {
        protected ScreenDevice _screen;

        protected ScreenBaseProperty(ScreenDevice screen)
        {
            _screen = screen;
        }

        [System.ComponentModel.Browsable(false)]
        public ScreenDevice Screen => _screen;

        [MyCategory("String1")]
        [MyDisplayName("String2")]
        [System.ComponentModel.ReadOnly(true)]
        public string Title => _screen.Title;
    }
}
