/*
 * Edits a program parameter that is either a typed-in constant or a bound variable, with all state
 * kept in an IPropertyValueEditorController. The internal constructor binds radio-button checks,
 * enabled states and both text boxes to the controller, so the view holds no value of its own.
 * Variable selection goes to the controller through OnSelectVariableDescriptor on the button
 * click. Committing goes to it through EndEdit when focus leaves.
 */
using System.Windows.Forms;
namespace ElreVio.Visualization.Views
{
    using System.Linq.Expressions;
    using ElreVio.Visualization.Presenters;

    /// <summary>
    /// Визуальное представление базового элемента редактирования параметра программы.
    /// </summary>
    public class SettingPropertyControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Nevron.UI.WinForm.Controls.NRadioButton radioButton_Constant;
        private Nevron.UI.WinForm.Controls.NRadioButton radioButton_Variable;
        private Nevron.UI.WinForm.Controls.NTextBox textBox_Constant;
        private Nevron.UI.WinForm.Controls.NTextBox textBox_Variable;
        private Nevron.UI.WinForm.Controls.NButton button_Variable;

        /// <summary>
        /// Инициализирует визуальный компонент для редактирования параметров.
        /// </summary>
        public SettingPropertyControl()
            :base ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Инициализирует визуальный компонент для редактирования параметров.
        /// </summary>
        internal SettingPropertyControl(IPropertyValueEditorController controller)
            : this()
        {
            // Only this constructor creates the container; it owns the binding source and is
            // disposed with the control.
            this.components = new System.ComponentModel.Container();

            BindingSource bindingSource = new BindingSource(this.components) { controller };

            // Bound names are given as lambdas passed to MVP.BaseViewModel.GetPropertyName rather
            // than as string literals, the same for every binding here.
            this.radioButton_Variable.DataBindings.Add(
                MVP.BaseViewModel.GetPropertyName(() => this.radioButton_Variable.Checked), bindingSource, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToVariable),
                true, DataSourceUpdateMode.OnPropertyChanged);

            this.radioButton_Constant.DataBindings.Add(
                MVP.BaseViewModel.GetPropertyName(() => this.radioButton_Constant.Checked), bindingSource, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToConstant),
                true, DataSourceUpdateMode.OnPropertyChanged);

            // Enabled follows the controller flags, so only the active side of the choice can be
            // edited.
            this.textBox_Constant.DataBindings.Add(
                MVP.BaseViewModel.GetPropertyName(() => this.textBox_Constant.Enabled), bindingSource, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToConstant),
                false, DataSourceUpdateMode.OnPropertyChanged);
            this.textBox_Variable.DataBindings.Add(
                MVP.BaseViewModel.GetPropertyName(() => this.textBox_Variable.Enabled), bindingSource, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToVariable),
                false, DataSourceUpdateMode.OnPropertyChanged);
            this.button_Variable.DataBindings.Add(
                MVP.BaseViewModel.GetPropertyName(() => this.button_Variable.Enabled), bindingSource, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToVariable));

            // With OnPropertyChanged the constant text reaches ConstantValueText on every change,
            // not only on validation.
            this.textBox_Constant.DataBindings.Add(
                MVP.BaseViewModel.GetPropertyName(() => this.textBox_Constant.Text), bindingSource, MVP.BaseViewModel.GetPropertyName(() => controller.ConstantValueText),
                false, DataSourceUpdateMode.OnPropertyChanged);
            // The variable box is read-only, so in practice this binding only shows
            // VariableValueText.
            this.textBox_Variable.DataBindings.Add(
                MVP.BaseViewModel.GetPropertyName(() => this.textBox_Variable.Text), bindingSource, MVP.BaseViewModel.GetPropertyName(() => controller.VariableValueText),
                false, DataSourceUpdateMode.OnPropertyChanged);

            // Selection is left wholly to the controller; the view writes neither the value nor
            // the text itself here.
            this.button_Variable.Click += (a, b) => { controller.OnSelectVariableDescriptor(); };
            // Leaving the control ends the edit through the controller, the single commit point
            // for this view.
            this.Leave += (a, b) => { controller.EndEdit(); };

        }

        /// <summary>
        /// Освобождает ресурсы компонента.
        /// </summary>
        /// <param name="disposing">Освобождать управляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null when only the parameterless constructor ran.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout only; no bindings or events are set here, so a control built without a
        /// controller does nothing on click or leave.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPropertyControl));
            this.radioButton_Constant = new Nevron.UI.WinForm.Controls.NRadioButton();
            this.radioButton_Variable = new Nevron.UI.WinForm.Controls.NRadioButton();
            this.textBox_Constant = new Nevron.UI.WinForm.Controls.NTextBox();
            this.textBox_Variable = new Nevron.UI.WinForm.Controls.NTextBox();
            this.button_Variable = new Nevron.UI.WinForm.Controls.NButton();
            this.SuspendLayout();
            // 
            // radioButton_Constant
            // 
            resources.ApplyResources(this.radioButton_Constant, "radioButton_Constant");
            this.radioButton_Constant.ButtonProperties.BorderOffset = 2;
            this.radioButton_Constant.Name = "radioButton_Constant";
            // 
            // radioButton_Variable
            // 
            resources.ApplyResources(this.radioButton_Variable, "radioButton_Variable");
            this.radioButton_Variable.ButtonProperties.BorderOffset = 2;
            this.radioButton_Variable.Name = "radioButton_Variable";
            // 
            // textBox_Constant
            // 
            resources.ApplyResources(this.textBox_Constant, "textBox_Constant");
            this.textBox_Constant.Name = "textBox_Constant";
            // 
            // textBox_Variable
            // 
            resources.ApplyResources(this.textBox_Variable, "textBox_Variable");
            this.textBox_Variable.Name = "textBox_Variable";
            this.textBox_Variable.ReadOnly = true;
            // 
            // button_Variable
            // 
            resources.ApplyResources(this.button_Variable, "button_Variable");
            this.button_Variable.Name = "button_Variable";
            // 
            // SettingPropertyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_Variable);
            this.Controls.Add(this.textBox_Variable);
            this.Controls.Add(this.textBox_Constant);
            this.Controls.Add(this.radioButton_Variable);
            this.Controls.Add(this.radioButton_Constant);
            this.Name = "SettingPropertyControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
