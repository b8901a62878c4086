using PasswordModule.ApplicationLayer;

namespace PasswordModule.DomainLayer
{
    /// <summary>
    /// Builds the Windows Forms controls of the password page.
    /// </summary>
    internal class PasswordControlFactory : IPasswordControlFactory
    {
        /// <summary>
        /// Each call builds a new control; the factory keeps no state, and the protection flag goes
        /// to the control unchanged.
        /// </summary>
        public IPasswordControl CreatePasswordControl(PasswordPresenter presenter, bool isDevicePasswordProtected)
        {
            return new PasswordControl(presenter, isDevicePasswordProtected);
        }

        public IPasswordHostControl CreateHostControl(PasswordPresenter presenter)
        {
            return new PasswordHostControl(presenter);
        }

        /// <summary>
        /// The retry control comes back as an IPasswordControl, the same type as the password
        /// control, so callers can use either.
        /// </summary>
        public IPasswordControl CreateRetryControl(PasswordPresenter presenter)
        {
            return new RetryControl(presenter);
        }
    }
}
