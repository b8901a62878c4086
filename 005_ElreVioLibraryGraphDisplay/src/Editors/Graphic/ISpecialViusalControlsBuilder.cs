namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Makes the controls the editor places itself (a device button's help label).
    /// </summary>
    public interface ISpecialViusalControlsBuilder
    {
        VisualControlModel CreateDeviceButtonHelpLabel(string text, string buttonTitle, float screenHeight);
    }
}
