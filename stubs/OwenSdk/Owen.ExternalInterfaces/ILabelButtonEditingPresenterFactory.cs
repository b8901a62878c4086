// Stand-in for the IDE SDK's maker of the label-and-button editor presenter for a grid row's item.
namespace Owen.ExternalInterfaces
{
    public interface ILabelButtonEditingPresenterFactory
    {
        ILabelButtonEditingPresenter Create(object dataBoundItem);
    }
}
