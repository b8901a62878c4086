namespace ElreVio.InputOutputModule.Views
{
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;

    /// <summary>
    /// Представляет класс <see cref="AnalogInputView"/>, реализующий представление параметров
    /// конфигурации универсального входа в режиме аналогового входа.
    /// <para>
    /// Low-level представление.
    /// </para>
    /// </summary>
    partial class AnalogInputView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label workModeLabel;
        private NComboBox workModeCombobox;
        private NGroupBox analogGroupBox;
        private NTextBox highTextBox;
        private Label highLabel;
        private NTextBox lowTextBox;
        private Label lowLabel;
        private NComboBox sensorCombobox;
        private Label sensorLabel;
        private NGroupBox discreteGroupBox;
        private NTextBox level1TextBox;
        private Label level1Label;
        private NTextBox level0TextBox;
        private Label level0Label;
        private Label filterLabel;
        private NTextBox filterTextBox;
        private NTextBox commentTextBox;
        private Label commentLabel;
        private NTextBox dotTextBox;
        private Label dotLabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalogInputView));
            this.workModeLabel = new Label();
            this.workModeCombobox = new NComboBox();
            this.analogGroupBox = new NGroupBox();
            this.dotTextBox = new NTextBox();
            this.dotLabel = new Label();
            this.highTextBox = new NTextBox();
            this.highLabel = new Label();
            this.lowTextBox = new NTextBox();
            this.lowLabel = new Label();
            this.sensorCombobox = new NComboBox();
            this.sensorLabel = new Label();
            this.discreteGroupBox = new NGroupBox();
            this.level1TextBox = new NTextBox();
            this.level1Label = new Label();
            this.level0TextBox = new NTextBox();
            this.level0Label = new Label();
            this.filterLabel = new Label();
            this.filterTextBox = new NTextBox();
            this.commentTextBox = new NTextBox();
            this.commentLabel = new Label();
            this.analogGroupBox.SuspendLayout();
            this.discreteGroupBox.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.workModeLabel, "workModeLabel");
            this.workModeLabel.Name = "workModeLabel";
            resources.ApplyResources(this.workModeCombobox, "workModeCombobox");
            this.workModeCombobox.ListProperties.ColumnOnLeft = false;
            this.workModeCombobox.Name = "workModeCombobox";
            this.workModeCombobox.Palette.BaseScheme = ColorScheme.Lavander;
            this.workModeCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.workModeCombobox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.analogGroupBox, "analogGroupBox");
            this.analogGroupBox.Controls.Add(this.dotTextBox);
            this.analogGroupBox.Controls.Add(this.dotLabel);
            this.analogGroupBox.Controls.Add(this.highTextBox);
            this.analogGroupBox.Controls.Add(this.highLabel);
            this.analogGroupBox.Controls.Add(this.lowTextBox);
            this.analogGroupBox.Controls.Add(this.lowLabel);
            this.analogGroupBox.Controls.Add(this.sensorCombobox);
            this.analogGroupBox.Controls.Add(this.sensorLabel);
            this.analogGroupBox.Name = "analogGroupBox";
            this.analogGroupBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.analogGroupBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.analogGroupBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            this.analogGroupBox.TabStop = false;
            resources.ApplyResources(this.dotTextBox, "dotTextBox");
            this.dotTextBox.Name = "dotTextBox";
            this.dotTextBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.dotTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.dotTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.dotLabel, "dotLabel");
            this.dotLabel.Name = "dotLabel";
            resources.ApplyResources(this.highTextBox, "highTextBox");
            this.highTextBox.Name = "highTextBox";
            this.highTextBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.highTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.highTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.highLabel, "highLabel");
            this.highLabel.Name = "highLabel";
            resources.ApplyResources(this.lowTextBox, "lowTextBox");
            this.lowTextBox.Name = "lowTextBox";
            this.lowTextBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.lowTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.lowTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.lowLabel, "lowLabel");
            this.lowLabel.Name = "lowLabel";
            resources.ApplyResources(this.sensorCombobox, "sensorCombobox");
            this.sensorCombobox.ListProperties.ColumnOnLeft = false;
            this.sensorCombobox.Name = "sensorCombobox";
            this.sensorCombobox.Palette.BaseScheme = ColorScheme.Lavander;
            this.sensorCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.sensorCombobox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.sensorLabel, "sensorLabel");
            this.sensorLabel.Name = "sensorLabel";
            resources.ApplyResources(this.discreteGroupBox, "discreteGroupBox");
            this.discreteGroupBox.Controls.Add(this.level1TextBox);
            this.discreteGroupBox.Controls.Add(this.level1Label);
            this.discreteGroupBox.Controls.Add(this.level0TextBox);
            this.discreteGroupBox.Controls.Add(this.level0Label);
            this.discreteGroupBox.Name = "discreteGroupBox";
            this.discreteGroupBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.discreteGroupBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.discreteGroupBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            this.discreteGroupBox.TabStop = false;
            resources.ApplyResources(this.level1TextBox, "level1TextBox");
            this.level1TextBox.Name = "level1TextBox";
            this.level1TextBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.level1TextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.level1TextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.level1Label, "level1Label");
            this.level1Label.Name = "level1Label";
            resources.ApplyResources(this.level0TextBox, "level0TextBox");
            this.level0TextBox.Name = "level0TextBox";
            this.level0TextBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.level0TextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.level0TextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.level0Label, "level0Label");
            this.level0Label.Name = "level0Label";
            resources.ApplyResources(this.filterLabel, "filterLabel");
            this.filterLabel.Name = "filterLabel";
            resources.ApplyResources(this.filterTextBox, "filterTextBox");
            this.filterTextBox.Name = "filterTextBox";
            this.filterTextBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.filterTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.filterTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.commentTextBox, "commentTextBox");
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.commentTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.commentLabel, "commentLabel");
            this.commentLabel.Name = "commentLabel";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.commentTextBox);
            this.Controls.Add(this.commentLabel);
            this.Controls.Add(this.filterTextBox);
            this.Controls.Add(this.filterLabel);
            this.Controls.Add(this.discreteGroupBox);
            this.Controls.Add(this.analogGroupBox);
            this.Controls.Add(this.workModeCombobox);
            this.Controls.Add(this.workModeLabel);
            this.DoubleBuffered = true;
            this.Name = "AnalogInputView";
            this.analogGroupBox.ResumeLayout(false);
            this.discreteGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
