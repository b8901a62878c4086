using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using PasswordModule.ApplicationLayer;
using PasswordModule.Properties;

namespace PasswordModule.DomainLayer
{
    /// <summary>
    /// Shown when the device's protection could not be read: the retry button checks it again.
    /// </summary>
    internal class RetryControl : UserControl, IPasswordControl
    {
        public RetryControl(PasswordPresenter presenter)
        {
            Controls.Add(new Label { Text = Resources.PasswordStateNotRead, Location = new Point(12, 12), AutoSize = true });
            var retryButton = new Button { Name = "retryButton", Text = Resources.Retry, Location = new Point(12, 40), Width = 90 };
            retryButton.Click += (sender, args) => _ = presenter.CheckDevicePassword(CancellationToken.None);
            Controls.Add(retryButton);
        }

        public bool CanWritePassword { get; set; }
    }
}
