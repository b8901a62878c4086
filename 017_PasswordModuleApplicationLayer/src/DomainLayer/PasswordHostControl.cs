using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PasswordModule.ApplicationLayer;

namespace PasswordModule.DomainLayer
{
    /// <summary>
    /// The page's content: shows one password control at a time. Each time the host puts the page
    /// into its view, the device's protection is checked again.
    /// </summary>
    internal class PasswordHostControl : UserControl, IPasswordHostControl
    {
        public PasswordHostControl(PasswordPresenter presenter)
        {
            ParentChanged += (sender, args) =>
            {
                if (Parent != null)
                {
                    _ = presenter.CheckDevicePassword(CancellationToken.None);
                }
            };
        }

        public void SetControl(IPasswordControl control)
        {
            var previous = Controls.Cast<Control>().ToArray();
            Controls.Clear();
            foreach (var old in previous)
            {
                old.Dispose();
            }
            var next = (Control)control;
            next.Dock = DockStyle.Fill;
            Controls.Add(next);
        }
    }
}
