/*
 * A WinForms user control lets the user edit the screen's backlight mode, brightness and contrast.
 * The constructor fills the combo box with BackLight values, shows both track-bar values as
 * percentages and wires change handlers. Those handlers send each new value to the presenter,
 * which writes it into the model. The presenter's UpdateView writes model values back through the
 * three properties, so any change events those setters raise return the same values to the model.
 * TopControl gives no separate top control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ElreVio.SymbolScreen.Enums;
using ElreVio.SymbolScreen.Interfaces;
using ElreVio.SymbolScreen.Presenters;
using Nevron.UI.WinForm.Controls;
using ElreVio.SymbolScreen.Properties;
using Owen.ExternalInterfaces;

namespace ElreVio.SymbolScreen.Views
{
    /// <summary>
    /// View for the Symbol screen
    /// </summary>
    public class SymbolScreenView : UserControl, IScreenView
    {
        IContainer components = null;
        private Label label1;
        private NComboBox backLightCombobox;
        private Label brightLabel;
        private NTrackBar brightTrackbar;
        private Label contrastLabel;
        private NTrackBar contrastTrackBar;
        private Label brightValLabel;
        private Label contrastValLabel;

        /// <summary>
        /// Top control of the view.
        /// <returns>Always null.</returns>
        /// </summary>
        public Control TopControl
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Backlight value.
        /// </summary>
        public BackLight BackLight
        {
            get
            {
                object val = backLightCombobox.SelectedItem;
                // With nothing selected the getter falls back to Active30Sec, the same default the
                // model starts with; otherwise the selected item is cast back to BackLight.
                return val == null ? BackLight.Active30Sec : (BackLight)val;
            }
            set
            {
                // Selection is found by equality with the boxed enum value, so it only works if
                // the combo box items are BackLight values.
                backLightCombobox.SelectedItem = value;
            }
        }

        /// <summary>
        /// Brightness value.
        /// </summary>
        public int Brightness
        {
            get
            {
                // The track bar's Maximum is set to 100 in InitializeComponent, and the value is
                // shown as a percentage.
                return brightTrackbar.TrackBarElement.Value;
            }
            set
            {
                brightTrackbar.TrackBarElement.Value = value;
            }
        }

        /// <summary>
        /// Contrast value.
        /// </summary>
        public int Contrast
        {
            get
            {
                return contrastTrackBar.TrackBarElement.Value;
            }
            set
            {
                contrastTrackBar.TrackBarElement.Value = value;
            }
        }

        /// <summary>
        /// View for the symbol screen
        /// </summary>
        /// <param name="presenter">Reference to the Symbol screen presenter.</param>
        public SymbolScreenView(SymbolScreenPresenter presenter)
        {
            InitializeComponent();
            backLightCombobox.FillComboBox<BackLight>();
            // The labels are set here once, because the ValueChanged handlers below only update
            // them on later changes.
            brightValLabel.Text = string.Format(@"{0}%", brightTrackbar.TrackBarElement.Value);
            contrastValLabel.Text = string.Format(@"{0}%", contrastTrackBar.TrackBarElement.Value);
            brightTrackbar.TrackBarElement.ValueChanged += (sender, args) =>
            {
                int val = brightTrackbar.TrackBarElement.Value;
                brightValLabel.Text = string.Format(@"{0}%", val);
                presenter.ApplyBrightness(val);
            };
            contrastTrackBar.TrackBarElement.ValueChanged += (sender, args) =>
            {
                int val = contrastTrackBar.TrackBarElement.Value;
                contrastValLabel.Text = string.Format(@"{0}%", val);
                presenter.ApplyContrast(val);
            };
            // The handler reads the BackLight property rather than the raw item, so an empty
            // selection applies Active30Sec to the model.
            backLightCombobox.SelectedIndexChanged += (sender, args) => presenter.ApplyBacklight(BackLight);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Clean up any resources being used.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text and layout come from the control's resources by control name; the two track bars
        /// get Maximum 100 and no tick marks.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(SymbolScreenView));
            label1 = new System.Windows.Forms.Label();
            backLightCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
            brightLabel = new Label();
            brightTrackbar = new NTrackBar();
            contrastLabel = new Label();
            contrastTrackBar = new NTrackBar();
            brightValLabel = new Label();
            contrastValLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.brightTrackbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // backLightCombobox
            // 
            resources.ApplyResources(this.backLightCombobox, "backLightCombobox");
            this.backLightCombobox.Name = "backLightCombobox";
            ((Nevron.UI.WinForm.Controls.NControlBase)(this.backLightCombobox)).Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Aluminum;
            ((Nevron.UI.WinForm.Controls.NControlBase)(this.backLightCombobox)).Palette.BlendStyle = Nevron.UI.BlendStyle.ActiveForm;
            ((Nevron.UI.WinForm.Controls.NControlBase)(this.backLightCombobox)).Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // brightLabel
            // 
            resources.ApplyResources(this.brightLabel, "brightLabel");
            this.brightLabel.Name = "brightLabel";
            // 
            // brightTrackbar
            // 
            resources.ApplyResources(this.brightTrackbar, "brightTrackbar");
            this.brightTrackbar.Name = "brightTrackbar";
            this.brightTrackbar.TrackBarElement.Maximum = 100;
            this.brightTrackbar.TrackBarElement.TickInfo = new Nevron.UI.NTickInfo(3, 1, System.Windows.Forms.TickStyle.None);
            // 
            // contrastLabel
            // 
            resources.ApplyResources(this.contrastLabel, "contrastLabel");
            this.contrastLabel.Name = "contrastLabel";
            // 
            // contrastTrackBar
            // 
            resources.ApplyResources(this.contrastTrackBar, "contrastTrackBar");
            this.contrastTrackBar.Name = "contrastTrackBar";
            this.contrastTrackBar.TrackBarElement.Maximum = 100;
            this.contrastTrackBar.TrackBarElement.TickInfo = new Nevron.UI.NTickInfo(3, 1, System.Windows.Forms.TickStyle.None);
            // 
            // brightValLabel
            // 
            resources.ApplyResources(this.brightValLabel, "brightValLabel");
            this.brightValLabel.Name = "brightValLabel";
            // 
            // contrastValLabel
            // 
            resources.ApplyResources(this.contrastValLabel, "contrastValLabel");
            this.contrastValLabel.Name = "contrastValLabel";
            // 
            // SymbolScreenView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contrastValLabel);
            this.Controls.Add(this.brightValLabel);
            this.Controls.Add(this.contrastTrackBar);
            this.Controls.Add(this.contrastLabel);
            this.Controls.Add(this.brightTrackbar);
            this.Controls.Add(this.brightLabel);
            this.Controls.Add(this.backLightCombobox);
            this.Controls.Add(this.label1);
            this.Name = "SymbolScreenView";
            ((System.ComponentModel.ISupportInitialize)(this.brightTrackbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
