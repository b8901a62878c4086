// Stand-in for the IDE SDK's presenter of a label-and-button grid cell editor: the label shows the
// value, the button edits it.
namespace Owen.ExternalInterfaces
{
    public interface ILabelButtonEditingPresenter
    {
        object Value { get; }

        string Text { get; }

        /// <summary>Runs the button's edit; true when the value changed.</summary>
        bool Edit();
    }
}
