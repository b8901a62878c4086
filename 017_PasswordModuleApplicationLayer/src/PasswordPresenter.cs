/*
 * Drives the password page. The host frame is created up front, and CheckDevicePassword asks the
 * device whether it has a password, then places the matching password view in that frame. The
 * write methods send the old and new passwords to the device through the container host. After
 * each successful write, the view is rebuilt according to whether a new password was set. Failures
 * are reported to the user and switch writing back on.
 */
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using PasswordModule.Properties;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PasswordModule.ApplicationLayer
{
    public class PasswordPresenter : INodeContainer, IDisposable
    {
        /// <summary>
        /// Null until CheckDevicePassword or a successful write builds it through UpdateControl, so
        /// a write needs a prior check.
        /// </summary>
        private IPasswordControl _passwordControl;
        private readonly IPasswordHostControl _passwordHostControl;
        private readonly IPasswordConteinerHost _passwordConteinerHost;
        private readonly IModelInfo _model;
        private readonly IPasswordControlFactory _controlFactory;
        private readonly TreeNodeEx _treeNode;

        public PasswordPresenter(IPasswordConteinerHost passwordConteinerHost, IModelInfo model, IPasswordControlFactory controlFactory)
        {
            _passwordConteinerHost = passwordConteinerHost ?? throw new ArgumentNullException(nameof(passwordConteinerHost));
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _controlFactory = controlFactory ?? throw new ArgumentNullException(nameof(controlFactory));
            // The tree node carries this presenter and no commands, and its text stays the fixed
            // password caption.
            _treeNode = new TreeNodeEx(this, Enumerable.Empty<NCommand>())
            {
                Text = Resources.Password
            };

            // The host frame lasts for the presenter's whole life, and Content and Dispose rely on
            // it.
            _passwordHostControl = _controlFactory.CreateHostControl(this);
        }

        public Control TopControl
        {
            get
            {
                // Each read builds a fresh Label, so callers get a new control every time.
                return new Label()
                {
                    Text = Resources.PasswordUsageDescription,
                    Height = 40
                };
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the factory's host control is not a WinForms
        /// Control.
        /// </summary>
        public Control Content => (Control)_passwordHostControl;

        internal async Task WritePassword(string newPassword)
        {
            // Creation sends an empty old password.
            await WritePassword(newPassword, string.Empty, Resources.PasswordCreated);
        }

        internal async Task ResetPassword(string oldPassword)
        {
            // An empty new password removes protection, so UpdateControl later receives false and
            // shows the unprotected view.
            await WritePassword(string.Empty, oldPassword, Resources.PasswordReset);
        }

        internal async Task ChangePassword(string newPassword, string oldPassword)
        {
            await WritePassword(newPassword, oldPassword, Resources.PasswordChanged);
        }

        /// <summary>
        /// Shared write path. For example, ChangePassword("new", "old") sends both values to the
        /// device, then rebuilds the view as protected because the new password is not empty.
        /// </summary>
        private async Task WritePassword(string newPassword, string oldPassword, string successMessage)
        {
            try
            {
                // Writing is off while the request runs. Each failure branch below switches it
                // back on, and the success path leaves the rebuilt view off.
                _passwordControl.CanWritePassword = false;
                // If the host is disposed during the call, the exception is swallowed, no message
                // appears and writing stays off.
                await _passwordConteinerHost.SetNewPasswordForDevice(newPassword, oldPassword, default(CancellationToken));
                UpdateControl(!string.IsNullOrEmpty(newPassword));
                _passwordConteinerHost.ShowNotification(Resources.WritePasswordTitle, successMessage, OwenSystemImages.Information);
            }
            catch (ObjectDisposedException)
            { }
            catch (System.Security.Cryptography.CryptographicException)
            {
                // A cryptographic failure is reported to the user as a wrong old password.
                _passwordConteinerHost.ShowMessage($@"{Resources.OldPasswordIncorrectBold}{Environment.NewLine}{Environment.NewLine}{Resources.OldPasswordIncorrectDescription}", MessageBoxButtons.OK, OwenSystemImages.Exclamation);
                _passwordControl.CanWritePassword = true;
            }
            catch (DeviceOfflineException)
            {
                // For an offline device, the message asks the user to check the connection.
                _passwordConteinerHost.ShowMessage($@"{Resources.PasswordWriteFailedBold}{Environment.NewLine}{Environment.NewLine}{Resources.CheckDeviceConnection}", MessageBoxButtons.OK, OwenSystemImages.Exclamation);
                _passwordControl.CanWritePassword = true;
            }
            catch (Exception ex)
            {
                // Any other failure shows its own message as an error.
                _passwordConteinerHost.ShowMessage(ex.Message, MessageBoxButtons.OK, OwenSystemImages.Error);
                _passwordControl.CanWritePassword = true;
            }
        }

        internal async Task CheckDevicePassword(CancellationToken token)
        {
            try
            {
                // The host answers the opposite question, so the result is negated, and true means
                // the device has a password.
                var isDevicePasswordProtected = !await _passwordConteinerHost.IsNotPasswordProtected(token);
                UpdateControl(isDevicePasswordProtected);
            }
            catch (ObjectDisposedException)
            {
                // A disposed host or an offline device falls back to the retry view without
                // showing a message.
                _passwordHostControl.SetControl(_controlFactory.CreateRetryControl(this));
            }
            catch (DeviceOfflineException)
            {
                _passwordHostControl.SetControl(_controlFactory.CreateRetryControl(this));
            }
            catch (Exception ex)
            {
                // Unexpected errors are shown before the retry view replaces the current one.
                _passwordConteinerHost.ShowMessage(ex.Message, MessageBoxButtons.OK, OwenSystemImages.Exclamation);
                _passwordHostControl.SetControl(_controlFactory.CreateRetryControl(this));
            }
        }

        public void Dispose()
        {
            // Only the host frame is disposed, and the labels built by TopControl are not tracked
            // here.
            Content.Dispose();
        }

        public IModelInfo GetModelInfo()
        {
            return _model;
        }

        public NTreeNode GetTreeNode()
        {
            return _treeNode;
        }

        public void UpdateModelFromParameters(out string error)
        {
            // Always reports no error.
            error = string.Empty;
        }

        public void UpdateTreeNodeText()
        {
        }

        public ValidationResult ValidateData()
        {
            return ValidationResult.Success;
        }

        private void UpdateControl(bool isDevicePasswordProtected)
        {
            // A new view replaces the previous one each time instead of updating it in place.
            _passwordControl = _controlFactory.CreatePasswordControl(this, isDevicePasswordProtected);
            _passwordHostControl.SetControl(_passwordControl);
            // The fresh view starts with writing switched off after it is placed in the host.
            _passwordControl.CanWritePassword = false;
        }
    }
}
