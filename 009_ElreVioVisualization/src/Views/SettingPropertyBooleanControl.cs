/*
 * Edits a Boolean program parameter as either a fixed yes/no constant or a bound logic variable.
 * The internal constructor binds two radio buttons to the presenter's IsBindingToVariable and
 * IsBindingToConstant flags. It enables either the combo box or the variable text box and button
 * to match, and loads the current value into whichever side is active. A chosen variable is
 * written to the presenter at once from the button. A constant is written only when focus leaves
 * the control, so the combo box selection alone changes nothing until then.
 */
using System;
using System.Windows.Forms;
using ElreVio.Visualization.Presenters;

using Owen.ExternalInterfaces.Properties;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Views
{
    /// <summary>
    /// Визуальное представление для выбора значения логического параметра программы.
    /// </summary>
    public class SettingPropertyBooleanControl
        : UserControl
    {
        /// <summary>
        /// Set only by the internal constructor and read by the Leave handler to store the
        /// constant.
        /// </summary>
        private readonly BindingEditBasePresenter<object> _presenter;
        /// <summary>
        /// Extra check a picked variable must pass before it is accepted; a rejected pick is
        /// dropped as if cancelled.
        /// </summary>
        private readonly Func<IVariableDescriptor, Boolean> _filterVariables;

        private System.ComponentModel.IContainer components;
        private Nevron.UI.WinForm.Controls.NButton button_Variable;
        private Nevron.UI.WinForm.Controls.NTextBox textBox_Variable;
        private Nevron.UI.WinForm.Controls.NRadioButton radioButton_Variable;
        private Nevron.UI.WinForm.Controls.NRadioButton radioButton_Constant;
        private Nevron.UI.WinForm.Controls.NComboBox comboBox_Constant;

        /// <summary>
        /// Инициализирует параметры представления.
        /// </summary>
        public SettingPropertyBooleanControl()
            : base()
        {
            InitializeComponent();
            // Item order carries meaning: index 0 (Yes) stands for true and index 1 (No) for
            // false, both when loading and when storing the value.
            this.comboBox_Constant.Items.AddRange(
                                              new object[]
                                                  {
                                                      Resources.Yes, 
                                                      Resources.No
                                                  });
        }

        /// <summary>
        /// Создаёт экземпляр представления.
        /// </summary>
        /// <param name="presenter">Предстиватель (PMV).</param>
        /// <param name="editorService">Параметры редактора интерфейса (UITypeEditor).</param>
        /// <param name="filterVariables">Фильтр переменных.</param>
        internal SettingPropertyBooleanControl(
                                                BindingEditPresenter presenter,
                                                System.Windows.Forms.Design.IWindowsFormsEditorService editorService,
                                                Func<IVariableDescriptor, Boolean> filterVariables) :
            this()
        {
            // Created here, after InitializeComponent has run through this(), so it exists only
            // for this constructor; it owns the binding source and is disposed with the control.
            this.components = new System.ComponentModel.Container();

            this._presenter = presenter;
            _filterVariables = filterVariables;

            // A single binding source over the presenter feeds every binding below, which is why
            // one ResetBindings call refreshes them all.
            BindingSource bindingSource = new BindingSource(this.components) { presenter };

            // Checked writes back to the presenter as soon as it changes, not on validation, so
            // the Enabled bindings can follow the switch right after the reset.
            this.radioButton_Variable.DataBindings.Add(
                "Checked", bindingSource, "IsBindingToVariable", true, DataSourceUpdateMode.OnPropertyChanged);
            this.radioButton_Constant.DataBindings.Add(
                "Checked", bindingSource, "IsBindingToConstant", true, DataSourceUpdateMode.OnPropertyChanged);

            // The presenter flags decide which side is editable: constant mode enables only the
            // combo box, variable mode only the text box and button.
            this.comboBox_Constant.DataBindings.Add(
                "Enabled", bindingSource, "IsBindingToConstant");
            this.textBox_Variable.DataBindings.Add(
                "Enabled", bindingSource, "IsBindingToVariable");
            this.button_Variable.DataBindings.Add(
                "Enabled", bindingSource, "IsBindingToVariable");

            // The presenter tells no change: the controls bound to it are refreshed by hand once a radio button has set it.
            this.radioButton_Variable.CheckedChanged += (a, b) => bindingSource.ResetBindings(false);
            // "..." picks a logic variable that the filter lets through; cancelled, the value stays.
            this.button_Variable.Click += (a, b) =>
            {
                IVariableDescriptor variable = presenter.SelectVariableDescriptor(new[] { VariableType.Logic });
                if (variable != null && _filterVariables(variable))
                {
                    presenter.PropertyValue = variable;
                    this.textBox_Variable.Text = variable.ToString();
                }
            };
            
            object propertyValue = presenter.PropertyValue;

            // Loading fills only the active side; in variable mode the combo box is left with no
            // selection.
            if (presenter.IsBindingToConstant)
            {
                // Expects the constant's text to read True or False in any letter case, since
                // Boolean.Parse throws otherwise; True selects index 0 (Yes), False index 1 (No).
                comboBox_Constant.SelectedIndex = Boolean.Parse(presenter.PropertyValue.ToString())
                                          ? 0
                                          : 1;
            }
            else
            {
                // A null value shows as an empty box instead of being passed to ToString.
                this.textBox_Variable.Text = propertyValue == null
                                                   ? String.Empty
                                                   : propertyValue.ToString();
            }
        }

        /// <summary>
        /// Subscribed to Leave in InitializeComponent; it is the only place a constant choice
        /// reaches the presenter.
        /// </summary>
        private void SettingPropertyBoolControl_Leave(
            Object sender, 
            EventArgs e)
        {
            if (this.radioButton_Constant.Checked)
            {
                // Index 0 gives true; index 1, or -1 when nothing is selected, gives false.
                _presenter.PropertyValue = comboBox_Constant.SelectedIndex == 0;
            }
        }

        /// <summary>
        /// Освобождает ресурсы представления.
        /// </summary>
        /// <param name="disposing">Освобождать управляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null for a control built with the parameterless constructor, hence the
            // check.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates the controls, applies their resources and subscribes the Leave
        /// handler; the constructor fills and binds them afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPropertyBooleanControl));
            this.button_Variable = new Nevron.UI.WinForm.Controls.NButton();
            this.textBox_Variable = new Nevron.UI.WinForm.Controls.NTextBox();
            this.radioButton_Variable = new Nevron.UI.WinForm.Controls.NRadioButton();
            this.radioButton_Constant = new Nevron.UI.WinForm.Controls.NRadioButton();
            this.comboBox_Constant = new Nevron.UI.WinForm.Controls.NComboBox();
            this.SuspendLayout();
            // 
            // button_Variable
            // 
            resources.ApplyResources(this.button_Variable, "button_Variable");
            this.button_Variable.Name = "button_Variable";
            // 
            // textBox_Variable
            // 
            resources.ApplyResources(this.textBox_Variable, "textBox_Variable");
            this.textBox_Variable.Name = "textBox_Variable";
            this.textBox_Variable.Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
            this.textBox_Variable.Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            this.textBox_Variable.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            this.textBox_Variable.ReadOnly = true;
            // 
            // radioButton_Variable
            // 
            resources.ApplyResources(this.radioButton_Variable, "radioButton_Variable");
            this.radioButton_Variable.ButtonProperties.BorderOffset = 2;
            this.radioButton_Variable.Name = "radioButton_Variable";
            // 
            // radioButton_Constant
            // 
            resources.ApplyResources(this.radioButton_Constant, "radioButton_Constant");
            this.radioButton_Constant.ButtonProperties.BorderOffset = 2;
            this.radioButton_Constant.Name = "radioButton_Constant";
            // 
            // comboBox_Constant
            // 
            resources.ApplyResources(this.comboBox_Constant, "comboBox_Constant");
            this.comboBox_Constant.Name = "comboBox_Constant";
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboBox_Constant).Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboBox_Constant).Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboBox_Constant).Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // SettingPropertyBooleanControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox_Constant);
            this.Controls.Add(this.button_Variable);
            this.Controls.Add(this.textBox_Variable);
            this.Controls.Add(this.radioButton_Variable);
            this.Controls.Add(this.radioButton_Constant);
            this.Name = "SettingPropertyBooleanControl";
            this.Leave += new System.EventHandler(this.SettingPropertyBoolControl_Leave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
