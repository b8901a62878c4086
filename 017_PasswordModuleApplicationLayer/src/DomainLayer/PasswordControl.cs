using System;
using System.Drawing;
using System.Windows.Forms;
using PasswordModule.ApplicationLayer;
using PasswordModule.Properties;

namespace PasswordModule.DomainLayer
{
    /// <summary>
    /// New password and its confirmation; on a protected device also the old password, and the
    /// write button changes the password instead of creating it, beside a reset button.
    /// </summary>
    internal class PasswordControl : UserControl, IPasswordControl
    {
        /// <summary>
        /// MaxLength limits what is typed, not text set from code.
        /// </summary>
        private const int MaxPasswordLength = 24;

        private readonly PasswordPresenter _presenter;
        private readonly bool _isDevicePasswordProtected;
        private readonly TextBox _oldPassword;
        private readonly TextBox _newPassword;
        private readonly TextBox _confirmPassword;
        private readonly Label _mismatchLabel;
        private readonly Button _writeButton;
        private readonly Button _resetButton;
        private bool _canWritePassword;
        private int _rows;

        public PasswordControl(PasswordPresenter presenter, bool isDevicePasswordProtected)
        {
            _presenter = presenter;
            _isDevicePasswordProtected = isDevicePasswordProtected;
            // On an unprotected device the old password box is never made, so _oldPassword stays
            // null.
            if (isDevicePasswordProtected)
            {
                _oldPassword = AddPasswordRow("oldPassword", Resources.OldPassword);
            }
            _newPassword = AddPasswordRow("newPassword", Resources.NewPassword);
            _confirmPassword = AddPasswordRow("confirmPassword", Resources.ConfirmPassword);
            // Takes a row of its own (_rows++), so the buttons sit below it. Rows are 30 pixels
            // apart from 12: protected, the boxes are at 12, 42, 72, the label at 102, the buttons
            // at 132.
            _mismatchLabel = new Label
            {
                Name = "mismatchLabel",
                Text = Resources.PasswordsNotMatchValidationError,
                ForeColor = Color.Firebrick,
                AutoSize = true,
                Location = new Point(150, 12 + 30 * _rows++),
                Visible = false
            };
            Controls.Add(_mismatchLabel);
            // Both buttons share one row, at x 150 and 250, as AddButton does not advance _rows.
            _writeButton = AddButton("writeButton", isDevicePasswordProtected ? Resources.ChangePassword : Resources.CreatePassword, 150);
            _writeButton.Click += OnWriteClick;
            if (isDevicePasswordProtected)
            {
                _resetButton = AddButton("resetButton", Resources.ResetPassword, 250);
                _resetButton.Click += OnResetClick;
            }
            // _canWritePassword is still false here, so the buttons start disabled.
            UpdateButtons();
        }

        /// <summary>
        /// While true the buttons are enabled as far as the input allows; typing allows writing
        /// again.
        /// </summary>
        public bool CanWritePassword
        {
            get { return _canWritePassword; }
            set
            {
                _canWritePassword = value;
                UpdateButtons();
            }
        }

        private TextBox AddPasswordRow(string name, string caption)
        {
            int top = 12 + 30 * _rows++;
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), Size = new Size(135, 20) });
            var textBox = new TextBox
            {
                Name = name,
                UseSystemPasswordChar = true,
                MaxLength = MaxPasswordLength,
                Location = new Point(150, top),
                Width = 200
            };
            // Every keystroke in any box allows writing again and rechecks the buttons.
            textBox.TextChanged += (sender, args) => CanWritePassword = true;
            Controls.Add(textBox);
            return textBox;
        }

        private Button AddButton(string name, string text, int left)
        {
            var button = new Button { Name = name, Text = text, Location = new Point(left, 12 + 30 * _rows), Width = 90 };
            Controls.Add(button);
            return button;
        }

        private void UpdateButtons()
        {
            // On an unprotected device this is true without reading _oldPassword.
            bool oldGiven = !_isDevicePasswordProtected || _oldPassword.Text.Length > 0;
            bool matches = _newPassword.Text == _confirmPassword.Text;
            // The mismatch shows only once something is typed in the confirmation.
            _mismatchLabel.Visible = _confirmPassword.Text.Length > 0 && !matches;
            _writeButton.Enabled = _canWritePassword && oldGiven && _newPassword.Text.Length > 0 && matches;
            if (_resetButton != null)
            {
                // Reset needs only the old password, not the new ones.
                _resetButton.Enabled = _canWritePassword && _oldPassword.Text.Length > 0;
            }
        }

        private async void OnWriteClick(object sender, EventArgs e)
        {
            if (_isDevicePasswordProtected)
            {
                await _presenter.ChangePassword(_newPassword.Text, _oldPassword.Text);
            }
            else
            {
                await _presenter.WritePassword(_newPassword.Text);
            }
        }

        private async void OnResetClick(object sender, EventArgs e)
        {
            await _presenter.ResetPassword(_oldPassword.Text);
        }
    }
}
