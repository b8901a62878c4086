// Stand-in for the vendor library MVP: a view bound to one view model at a time.
namespace MVP
{
    public interface IBindableView<T>
    {
        T DeviceViewModel { get; }

        void SetDeviceViewModel(T viewModel);
    }
}
