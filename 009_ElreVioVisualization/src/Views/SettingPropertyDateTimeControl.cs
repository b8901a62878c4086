/*
 * Edits a date-time property of a visual primitive, held as a PropertyDateTime behind the
 * presenter, either as a constant date and time or as a bound TUINT32 variable. The internal
 * constructor binds the radio buttons and variable controls to the presenter's binding flags. It
 * also fills the three combo boxes from the static lists and loads the stored date, time and
 * display choice. A variable pick is written into the PropertyDateTime at once. The constant
 * date-time and the display format are written back only in the Leave handler, so picker and combo
 * changes count only once focus leaves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Presenters;

using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Views
{
    /// <summary>
    /// Визуальный элемент редактирования параметров временной задержки (для свойств примитивов).
    /// </summary>
    public class SettingPropertyDateTimeControl
        : UserControl
    {
        /// <summary>
        /// Display-choice captions in combo order: index 0 selects the time format and index 1 the
        /// date format, as read in the Leave handler.
        /// </summary>
        private static readonly String[] _displayParams =
                                           new[]
                                               {
                                                   ElreVio.Visualization.Properties.Resources.String60,
                                                   ElreVio.Visualization.Properties.Resources.String61
                                               };

        /// <summary>
        /// Formats offered for date display; only index 0 exists and the constructor selects it.
        /// </summary>
        private static readonly String[] _dateFormats =
                                           new[]
                                               {
                                                // Ддень недели дд.ММ.гг
                                                   "ddd dd.MM.yy"
                                               };

        /// <summary>
        /// Formats offered for time display; the chosen text is copied as is into DisplayFormat.
        /// </summary>
        private static readonly String[] _timeFormats =
                                           new[]
                                               {
                                                   "HH:mm:ss"
                                               };

        private readonly BindingEditBasePresenter<Object> _presenter;
        private System.Windows.Forms.Design.IWindowsFormsEditorService _editorService;
        /// <summary>
        /// Extra test a picked variable must pass; a rejected pick is dropped like a cancel.
        /// </summary>
        private readonly Func<IVariableDescriptor, Boolean> _filterVariables;

        private System.ComponentModel.IContainer components;
        private Nevron.UI.WinForm.Controls.NRadioButton radioButtonConstant;
        private Nevron.UI.WinForm.Controls.NRadioButton radioButtonVariable;
        private Nevron.UI.WinForm.Controls.NTextBox textBoxVariable;
        private Nevron.UI.WinForm.Controls.NButton buttonVariable;
        private System.Windows.Forms.DateTimePicker datePicker;
        private Nevron.UI.WinForm.Controls.NDateTimePicker timePicker;
        private Nevron.UI.WinForm.Controls.NComboBox comboboxDateFormat;
        private Nevron.UI.WinForm.Controls.NGroupBox groupBoxDisplayParams;
        private Nevron.UI.WinForm.Controls.NComboBox comboboxTimeFormat;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelDisplayParam;
        private Nevron.UI.WinForm.Controls.NComboBox comboBoxDisplayParam;

        /// <summary>
        /// Инициализирует визуальный элемент редактирования параметров временной задержки.
        /// </summary>
        public SettingPropertyDateTimeControl()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Инициализирует визуальный элемент редактирования параметров временной задержки.
        /// </summary>
        /// <param name="presenter">Представитель.</param>
        /// <param name="editorService">Служба, управляющая интерфейсом редактора.</param>
        /// <param name="filterVariables">Фильтр переменных.</param>
        internal SettingPropertyDateTimeControl(
                                                 BindingEditPresenter presenter,
                                                 System.Windows.Forms.Design.IWindowsFormsEditorService editorService,
                                                 Func<IVariableDescriptor, Boolean> filterVariables)
            : this()
        {
            // Created here, after InitializeComponent has run via this(); it owns the binding
            // source and is disposed with the control.
            this.components = new System.ComponentModel.Container();

            this._presenter = presenter;
            this._editorService = editorService;
            this._filterVariables = filterVariables;

            // One binding source over the presenter feeds all bindings, so a single ResetBindings
            // refreshes them together.
            BindingSource bindingSource = new BindingSource(this.components) { presenter };

            this.radioButtonVariable.DataBindings.Add(
                "Checked", bindingSource, "IsBindingToVariable", true, DataSourceUpdateMode.OnPropertyChanged);
            this.radioButtonConstant.DataBindings.Add(
                "Checked", bindingSource, "IsBindingToConstant", true, DataSourceUpdateMode.OnPropertyChanged);

            // Only the variable side is bound for Enabled; the pickers and format combos stay
            // editable in both modes.
            this.textBoxVariable.DataBindings.Add(
                "Enabled", bindingSource, "IsBindingToVariable");
            this.buttonVariable.DataBindings.Add(
                "Enabled", bindingSource, "IsBindingToVariable");

            // The presenter tells no change: the controls bound to it are refreshed by hand once a radio button has set it.
            this.radioButtonVariable.CheckedChanged += (a, b) => bindingSource.ResetBindings(false);
            // "..." picks a variable of the time's type that the filter lets through; cancelled, the value stays.
            this.buttonVariable.Click += (a, b) =>
            {
                IVariableDescriptor variable = presenter.SelectVariableDescriptor(new[] { VariableType.TUINT32 });
                if (variable != null && _filterVariables(variable))
                {
                    ((PropertyDateTime)presenter.PropertyValue).Value = variable;
                    // The text is set directly because the variable box has no Text binding.
                    this.textBoxVariable.Text = variable.ToString();
                }
            };

            // Items are added here rather than in the designer, so a control from the
            // parameterless constructor has empty combo boxes.
            foreach (var item in _displayParams)
            {
                this.comboBoxDisplayParam.Items.Add(item);
            }

            foreach (var item in _timeFormats)
            {
                this.comboboxTimeFormat.Items.Add(item);
            }

            foreach (var item in _dateFormats)
            {
                this.comboboxDateFormat.Items.Add(item);
            }

            // The presenter value must be a PropertyDateTime; the cast throws for any other type,
            // here and in the Leave handler.
            PropertyDateTime propertyValue = ((PropertyDateTime)this._presenter.PropertyValue);

            // Rebuilt from its parts to drop fractions of a second: for 12:30:45.678 both pickers
            // get 12:30:45.000.
            DateTime dateTime = new DateTime(
                propertyValue.DateTime.Year, propertyValue.DateTime.Month, propertyValue.DateTime.Day,
                propertyValue.DateTime.Hour, propertyValue.DateTime.Minute, propertyValue.DateTime.Second);

            // Both pickers start from the same value; on Leave the date is taken from one and the
            // time from the other.
            this.timePicker.Value = this.datePicker.Value = dateTime;

            // DisplayDate true selects index 1 (date), false index 0 (time); the stored
            // DisplayFormat is not read back, so both format combos start at their first entry.
            this.comboBoxDisplayParam.SelectedIndex = propertyValue.DisplayDate ? 1 : 0;
            this.comboboxTimeFormat.SelectedIndex =
                this.comboboxDateFormat.SelectedIndex = 0;

            Object val = presenter.PropertyValue;

            // In constant mode the pickers already show the value; in variable mode the box shows
            // the PropertyDateTime's text, or stays empty for null.
            if (presenter.IsBindingToVariable)
            {
                this.textBoxVariable.Text = val == null ? String.Empty : val.ToString();
            }
        }

        /// <summary>
        /// Subscribed to Leave in InitializeComponent; it is the only place the pickers and display
        /// choice reach the property.
        /// </summary>
        private void SettingPropertyDateTimeControl_Leave(
                                                           Object sender, 
                                                           EventArgs e)
        {
            // Changes are made on this object in place; no new value is assigned to the presenter.
            var value = ((PropertyDateTime)this._presenter.PropertyValue);

            if (this.radioButtonConstant.Checked)
            {
                // Date parts come from datePicker and time parts from timePicker, to whole
                // seconds: a day chosen in one and 08:15:00 in the other give that day at
                // 08:15:00.
                DateTime dateTime = new DateTime(
                    this.datePicker.Value.Year, this.datePicker.Value.Month, this.datePicker.Value.Day,
                    this.timePicker.Value.Hour, this.timePicker.Value.Minute, this.timePicker.Value.Second);
                value.DateTime = dateTime;
                // Value gets the tick count of the same instant, replacing whatever Value held
                // before, such as a variable descriptor.
                value.Value = dateTime.Ticks;
            }

            // Runs in both modes, so the display settings are saved even when a variable is bound.
            int index = this.comboBoxDisplayParam.SelectedIndex;
            // Index 0 stores the time format text; any other index, including -1 with nothing
            // selected, stores the date format text.
            value.DisplayFormat = index == 0 ? this.comboboxTimeFormat.Text : this.comboboxDateFormat.Text;

            // Kept in step with the format choice: index 0 gives false, any other index true.
            value.DisplayDate = index != 0;
        }

        /// <summary>
        /// Освобождает ресурсы визуального элемента.
        /// </summary>
        /// <param name="disposing">Освобождать управляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when only the parameterless constructor ran.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the pickers and format combos sit in the group box, and the Leave
        /// handler is subscribed here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPropertyDateTimeControl));
            this.radioButtonConstant = new Nevron.UI.WinForm.Controls.NRadioButton();
            this.radioButtonVariable = new Nevron.UI.WinForm.Controls.NRadioButton();
            this.textBoxVariable = new Nevron.UI.WinForm.Controls.NTextBox();
            this.buttonVariable = new Nevron.UI.WinForm.Controls.NButton();
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.timePicker = new Nevron.UI.WinForm.Controls.NDateTimePicker();
            this.comboboxDateFormat = new Nevron.UI.WinForm.Controls.NComboBox();
            this.groupBoxDisplayParams = new Nevron.UI.WinForm.Controls.NGroupBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.comboboxTimeFormat = new Nevron.UI.WinForm.Controls.NComboBox();
            this.labelDisplayParam = new System.Windows.Forms.Label();
            this.comboBoxDisplayParam = new Nevron.UI.WinForm.Controls.NComboBox();
            this.groupBoxDisplayParams.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonConstant
            // 
            this.radioButtonConstant.ButtonProperties.BorderOffset = 2;
            resources.ApplyResources(this.radioButtonConstant, "radioButtonConstant");
            this.radioButtonConstant.Name = "radioButtonConstant";
            // 
            // radioButtonVariable
            // 
            resources.ApplyResources(this.radioButtonVariable, "radioButtonVariable");
            this.radioButtonVariable.ButtonProperties.BorderOffset = 2;
            this.radioButtonVariable.Name = "radioButtonVariable";
            // 
            // textBoxVariable
            // 
            resources.ApplyResources(this.textBoxVariable, "textBoxVariable");
            this.textBoxVariable.Name = "textBoxVariable";
            this.textBoxVariable.Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
            this.textBoxVariable.Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            this.textBoxVariable.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            this.textBoxVariable.ReadOnly = true;
            // 
            // buttonVariable
            // 
            resources.ApplyResources(this.buttonVariable, "buttonVariable");
            this.buttonVariable.Name = "buttonVariable";
            // 
            // datePicker
            // 
            this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.datePicker, "datePicker");
            this.datePicker.Name = "datePicker";
            // 
            // timePicker
            // 
            this.timePicker.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.timePicker.CalendarForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.timePicker.CalendarMonthBackground = System.Drawing.Color.FromArgb(235, 235, 235);
            this.timePicker.CalendarTitleBackColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.timePicker.CalendarTitleForeColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.timePicker.CalendarTrailingForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.timePicker.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.timePicker, "timePicker");
            this.timePicker.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timePicker.Name = "timePicker";
            this.timePicker.Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
            this.timePicker.Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            this.timePicker.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            this.timePicker.ShowUpDown = true;
            // 
            // comboboxDateFormat
            // 
            this.comboboxDateFormat.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.comboboxDateFormat, "comboboxDateFormat");
            this.comboboxDateFormat.Name = "comboboxDateFormat";
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboboxDateFormat).Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboboxDateFormat).Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboboxDateFormat).Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // groupBoxDisplayParams
            // 
            this.groupBoxDisplayParams.Controls.Add(this.labelDate);
            this.groupBoxDisplayParams.Controls.Add(this.labelTime);
            this.groupBoxDisplayParams.Controls.Add(this.comboboxDateFormat);
            this.groupBoxDisplayParams.Controls.Add(this.timePicker);
            this.groupBoxDisplayParams.Controls.Add(this.comboboxTimeFormat);
            this.groupBoxDisplayParams.Controls.Add(this.datePicker);
            resources.ApplyResources(this.groupBoxDisplayParams, "groupBoxDisplayParams");
            this.groupBoxDisplayParams.Name = "groupBoxDisplayParams";
            this.groupBoxDisplayParams.Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
            this.groupBoxDisplayParams.Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            this.groupBoxDisplayParams.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            this.groupBoxDisplayParams.TabStop = false;
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.Name = "labelDate";
            // 
            // labelTime
            // 
            resources.ApplyResources(this.labelTime, "labelTime");
            this.labelTime.Name = "labelTime";
            // 
            // comboboxTimeFormat
            // 
            this.comboboxTimeFormat.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.comboboxTimeFormat, "comboboxTimeFormat");
            this.comboboxTimeFormat.Name = "comboboxTimeFormat";
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboboxTimeFormat).Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboboxTimeFormat).Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboboxTimeFormat).Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // labelDisplayParam
            // 
            resources.ApplyResources(this.labelDisplayParam, "labelDisplayParam");
            this.labelDisplayParam.Name = "labelDisplayParam";
            // 
            // comboBoxDisplayParam
            // 
            this.comboBoxDisplayParam.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.comboBoxDisplayParam, "comboBoxDisplayParam");
            this.comboBoxDisplayParam.Name = "comboBoxDisplayParam";
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboBoxDisplayParam).Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboBoxDisplayParam).Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            ((Nevron.UI.WinForm.Controls.NControlBase)this.comboBoxDisplayParam).Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // SettingPropertyDateTimeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxDisplayParam);
            this.Controls.Add(this.labelDisplayParam);
            this.Controls.Add(this.buttonVariable);
            this.Controls.Add(this.textBoxVariable);
            this.Controls.Add(this.radioButtonVariable);
            this.Controls.Add(this.radioButtonConstant);
            this.Controls.Add(this.groupBoxDisplayParams);
            this.Name = "SettingPropertyDateTimeControl";
            this.Leave += new System.EventHandler(this.SettingPropertyDateTimeControl_Leave);
            this.groupBoxDisplayParams.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
