// Stand-in for the vendor library MVP's base of view models that check their input.
namespace MVP
{
    public abstract class BaseViewModelWithValidation : BaseViewModel
    {
    }
}
