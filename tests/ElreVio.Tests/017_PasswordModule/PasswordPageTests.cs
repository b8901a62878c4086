using System;
using System.Linq;
using System.Windows.Forms;
using Host;
using Owen.ExternalInterfaces;
using PasswordModule.ApplicationLayer;
using Xunit;

namespace ElreVio.Tests.Password
{
    // The password page as the start joins and shows it, on a device that the start stands in for.
    [Collection("Host")]
    public class PasswordPageTests : IDisposable
    {
        private readonly Device _device = new Device();
        /// <summary>
        /// Every dialog is answered with OK at once, so no modal box blocks a test.
        /// </summary>
        private readonly Messages _messages = new Messages((text, buttons, owner) => DialogResult.OK);
        private readonly Notifications _notifications = new Notifications();
        private readonly MainForm _form;
        private readonly INodeContainer _page;

        public PasswordPageTests()
        {
            var project = new Project(new ModuleHost(_messages, _notifications, _device), Modules.All);
            _page = project.Modules.Single(m => m.Container is PasswordPresenter).Container;
            _form = new MainForm(project);
            _form.Show();
        }

        public void Dispose() => _form.Dispose();

        private void ShowPage() => _form.ShowContainer(_page);

        /// <summary>
        /// Yields null when the page does not show the control; tests use that to tell which fields
        /// the page offers.
        /// </summary>
        private Control Find(string name) => _page.Content.Controls.Find(name, true).SingleOrDefault();

        private void Type(string name, string text) => Find(name).Text = text;

        private void Click(string name) => ((Button)Find(name)).PerformClick();

        [Fact]
        public void UnprotectedDevice_CreatePassword()
        {
            ShowPage();
            // An unprotected device has no old-password field, and writing stays disabled until
            // the new password is entered and confirmed.
            Assert.Null(Find("oldPassword"));
            Assert.False(Find("writeButton").Enabled);

            Type("newPassword", "secret");
            Type("confirmPassword", "secret");
            Click("writeButton");

            Assert.Equal("secret", _device.Password.Current);
            Assert.Equal("Password write: Password created.", _notifications.Log.Single());
            // Once a password exists, the page asks for the old one.
            Assert.NotNull(Find("oldPassword"));
        }

        [Fact]
        public void ProtectedDevice_ChangeThenReset()
        {
            _device.Password.Current = "old";
            ShowPage();

            Type("oldPassword", "old");
            Type("newPassword", "new");
            Type("confirmPassword", "new");
            Click("writeButton");
            Assert.Equal("new", _device.Password.Current);

            // A reset needs the current password, which is now "new".
            Type("oldPassword", "new");
            Click("resetButton");

            // An empty password is the unprotected state.
            Assert.Equal(string.Empty, _device.Password.Current);
            Assert.Equal(new[] { "Password write: Password changed.", "Password write: Password reset." }, _notifications.Log);
            // After the reset the device is unprotected again, so the old-password field goes
            // away.
            Assert.Null(Find("oldPassword"));
        }

        [Fact]
        public void WrongOldPassword_IsReportedAndNothingChanges()
        {
            _device.Password.Current = "old";
            ShowPage();

            Type("oldPassword", "wrong");
            Type("newPassword", "new");
            Type("confirmPassword", "new");
            Click("writeButton");

            Assert.Equal("old", _device.Password.Current);
            Assert.StartsWith("The old password is incorrect.", _messages.Log.Single());
            // The write button stays enabled so the user can try again.
            Assert.True(Find("writeButton").Enabled);
        }

        [Fact]
        public void PasswordsThatDoNotMatch_CannotBeWritten()
        {
            ShowPage();

            Type("newPassword", "one");
            Type("confirmPassword", "two");

            Assert.True(Find("mismatchLabel").Visible);
            Assert.False(Find("writeButton").Enabled);
        }

        [Fact]
        public void DeviceOffline_CheckOffersRetryAndWriteIsReported()
        {
            _device.IsOnline = false;
            ShowPage();
            // While the device is offline, the page shows no password fields, only the retry.
            Assert.Null(Find("newPassword"));

            _device.IsOnline = true;
            Click("retryButton");
            Type("newPassword", "secret");
            Type("confirmPassword", "secret");
            // The device goes offline again just before the click, so the write itself fails after
            // a check that succeeded.
            _device.IsOnline = false;
            Click("writeButton");

            Assert.Equal(string.Empty, _device.Password.Current);
            Assert.StartsWith("Could not write the password to the device.", _messages.Log.Single());
            Assert.True(Find("writeButton").Enabled);
        }
    }
}
