namespace ElreVio.InputOutputModule.Views
{
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;

    partial class DiscreteInputView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private NTextBox commentTextBox;
        private Label commentLabel;
        private NTextBox filterTextBox;
        private Label filterLabel;
        private Panel panel2;
        private Panel panel1;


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscreteInputView));
            this.commentTextBox = new NTextBox();
            this.commentLabel = new Label();
            this.filterTextBox = new NTextBox();
            this.filterLabel = new Label();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.commentTextBox, "commentTextBox");
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.commentTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.commentLabel, "commentLabel");
            this.commentLabel.Name = "commentLabel";
            resources.ApplyResources(this.filterTextBox, "filterTextBox");
            this.filterTextBox.Name = "filterTextBox";
            this.filterTextBox.Palette.BaseScheme = ColorScheme.Lavander;
            this.filterTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Soft;
            this.filterTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this.filterLabel, "filterLabel");
            this.filterLabel.Name = "filterLabel";
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.filterLabel);
            this.panel1.Controls.Add(this.filterTextBox);
            this.panel1.Name = "panel1";
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.commentLabel);
            this.panel2.Controls.Add(this.commentTextBox);
            this.panel2.Name = "panel2";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "DiscreteInputView";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
