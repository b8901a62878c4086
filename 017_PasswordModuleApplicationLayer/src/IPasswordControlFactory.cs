/*
 * Creates the views a presenter swaps in: the password form, the hosting frame and the retry view.
 */
namespace PasswordModule.ApplicationLayer
{
    public interface IPasswordControlFactory
    {
        IPasswordControl CreatePasswordControl(PasswordPresenter presenter, bool isDevicePasswordProtected);

        IPasswordHostControl CreateHostControl(PasswordPresenter presenter);

        IPasswordControl CreateRetryControl(PasswordPresenter presenter);
    }
}
