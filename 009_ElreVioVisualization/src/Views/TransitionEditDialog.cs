/*
 * Dialog for editing a transition. The target screen is either a constant picked from a list or a
 * signed integer variable, and the trigger is either a button event or a logic variable. The
 * presenter constructor fills both combos and binds the radio buttons and editors to presenter
 * properties through one BindingSource, so all state lives in the presenter. The variable pickers
 * write the chosen descriptor straight into the presenter and refresh the bindings. The OK button
 * only calls the presenter's OnOk, and its DialogResult closes the form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ElreVio.Visualization.Presenters;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Views
{
	public class TransitionEditDialog : NForm
	{
		private Label label1;

		private NButton buttonVariableTransition;

		private NComboBox comboButtonEvents;

		private NComboBox comboScreens;

		private NRadioButton radioVariableEvents;

		private NRadioButton radioButtonEvents;

		private NGroupBox nGroupBox2;

		private NTextBox textCondition;

		private NGroupBox nGroupBox1;

		private NButton buttonVariableScreen;

		private NRadioButton _radioButtonVariable;

		private NRadioButton _radioButtonConst;

		private NTextBox textVariableScreen;

		private NButton nButton1;

		private readonly TransitionEditPresenter _presenter;

		private readonly BindingSource _sourcePresenter;

		private IContainer components;

		public TransitionEditDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The parameterless constructor only lays out the controls; this one adds the list data
		/// and the bindings.
		/// </summary>
		internal TransitionEditDialog(TransitionEditPresenter presenter, VisualDataProxy visualData, NDiagramElement owner)
			: this()
		{
			_presenter = presenter;
			// components is created after InitializeComponent, so the BindingSource below is
			// registered in it and is disposed with the form.
			components = new Container();
			foreach (ButtonEvent buttonEvent in visualData.GetButtonEvents())
			{
				comboButtonEvents.Items.Add(buttonEvent);
			}
			foreach (ScreenDevice allScreen in presenter.GetAllScreens(owner))
			{
				comboScreens.Items.Add(allScreen);
			}
			_sourcePresenter = new BindingSource(components) { presenter };
			// Two-way Checked bindings with OnPropertyChanged push a radio click into the
			// presenter at once rather than on validation.
			_radioButtonVariable.DataBindings.Add("Checked", _sourcePresenter, "IsScreenNumberVariable", true, DataSourceUpdateMode.OnPropertyChanged);
			_radioButtonConst.DataBindings.Add("Checked", _sourcePresenter, "IsScreenNumberConstant", true, DataSourceUpdateMode.OnPropertyChanged);
			// These read the presenter so that only the editors of the chosen option are enabled.
			textVariableScreen.DataBindings.Add("Enabled", _sourcePresenter, "IsScreenNumberVariable");
			comboScreens.DataBindings.Add("Enabled", _sourcePresenter, "IsScreenNumberConstant");
			buttonVariableScreen.DataBindings.Add("Enabled", _sourcePresenter, "IsScreenNumberVariable");
			radioButtonEvents.DataBindings.Add("Checked", _sourcePresenter, "IsButtonEvents", true, DataSourceUpdateMode.OnPropertyChanged);
			radioVariableEvents.DataBindings.Add("Checked", _sourcePresenter, "IsVariableEvents", true, DataSourceUpdateMode.OnPropertyChanged);
			comboButtonEvents.DataBindings.Add("Enabled", _sourcePresenter, "IsButtonEvents");
			textCondition.DataBindings.Add("Enabled", _sourcePresenter, "IsVariableEvents");
			buttonVariableTransition.DataBindings.Add("Enabled", _sourcePresenter, "IsVariableEvents");
			comboButtonEvents.DataBindings.Add("SelectedItem", _sourcePresenter, "ButtonEvent", true, DataSourceUpdateMode.OnPropertyChanged);
			comboScreens.DataBindings.Add("SelectedItem", _sourcePresenter, "ScreenDevice", true, DataSourceUpdateMode.OnPropertyChanged);
			// The text boxes are read-only, so these only show the presenter's string forms of the
			// picked descriptors.
			textVariableScreen.DataBindings.Add("Text", _sourcePresenter, "ScreenVariableDescriptorAsString");
			textCondition.DataBindings.Add("Text", _sourcePresenter, "ConditionVariableAsString");
			// A choice enables its editors: the bindings read the presenter again (Mono's binding source
			// does not refresh the others on a change through one, nor on ResetCurrentItem).
			foreach (NRadioButton radio in new[] { radioButtonEvents, radioVariableEvents, _radioButtonConst, _radioButtonVariable })
			{
				radio.CheckedChanged += (sender, args) => _sourcePresenter.ResetBindings(false);
			}
			// With no button event set yet, the first listed event becomes the default and is also
			// assigned to the presenter directly.
			if (_presenter.ButtonEvent == null)
			{
				comboButtonEvents.SelectedIndex = 0;
				_presenter.ButtonEvent = (ButtonEvent)comboButtonEvents.SelectedItem;
			}
		}

		private void OnSelectScreenVariable(object sender, EventArgs e)
		{
			// The picker offers only signed integer variables. A null result leaves the presenter
			// unchanged.
			IVariableDescriptor variableDescriptor = _presenter.SelectVariableDescriptor(Enumerable.Repeat(VariableType.SignedInteger, 1));
			if (variableDescriptor == null)
			{
				return;
			}
			_presenter.ScreenVariableDescriptor = variableDescriptor;
			// Re-reads every binding so the text box shows the new descriptor's string.
			_sourcePresenter.ResetBindings(false);
		}

		private void OnSelectConditionVariable(object sender, EventArgs e)
		{
			// Same flow as the screen variable, but only logic variables are offered for the
			// condition.
			IVariableDescriptor variableDescriptor = _presenter.SelectVariableDescriptor(Enumerable.Repeat(VariableType.Logic, 1));
			if (variableDescriptor == null)
			{
				return;
			}
			_presenter.ConditionVariableDescriptor = variableDescriptor;
			_sourcePresenter.ResetBindings(false);
		}

		private void OnOK(object sender, EventArgs e)
		{
			_presenter.OnOk();
		}

		protected override void Dispose(bool disposing)
		{
			// components stays null when only the parameterless constructor ran.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElreVio.Visualization.Views.TransitionEditDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.buttonVariableTransition = new Nevron.UI.WinForm.Controls.NButton();
			this.comboButtonEvents = new Nevron.UI.WinForm.Controls.NComboBox();
			this.comboScreens = new Nevron.UI.WinForm.Controls.NComboBox();
			this.radioVariableEvents = new Nevron.UI.WinForm.Controls.NRadioButton();
			this.radioButtonEvents = new Nevron.UI.WinForm.Controls.NRadioButton();
			this.nGroupBox2 = new Nevron.UI.WinForm.Controls.NGroupBox();
			this.textCondition = new Nevron.UI.WinForm.Controls.NTextBox();
			this.nGroupBox1 = new Nevron.UI.WinForm.Controls.NGroupBox();
			this.buttonVariableScreen = new Nevron.UI.WinForm.Controls.NButton();
			this._radioButtonVariable = new Nevron.UI.WinForm.Controls.NRadioButton();
			this._radioButtonConst = new Nevron.UI.WinForm.Controls.NRadioButton();
			this.textVariableScreen = new Nevron.UI.WinForm.Controls.NTextBox();
			this.nButton1 = new Nevron.UI.WinForm.Controls.NButton();
			this.nGroupBox2.SuspendLayout();
			this.nGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// label1
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// buttonVariableTransition
			resources.ApplyResources(this.buttonVariableTransition, "buttonVariableTransition");
			this.buttonVariableTransition.Name = "buttonVariableTransition";
			this.buttonVariableTransition.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.buttonVariableTransition.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.buttonVariableTransition.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this.buttonVariableTransition.UseVisualStyleBackColor = false;
			this.buttonVariableTransition.Click += new System.EventHandler(this.OnSelectConditionVariable);
			// comboButtonEvents
			this.comboButtonEvents.ListProperties.ColumnOnLeft = false;
			resources.ApplyResources(this.comboButtonEvents, "comboButtonEvents");
			this.comboButtonEvents.Name = "comboButtonEvents";
			this.comboButtonEvents.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.comboButtonEvents.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.comboButtonEvents.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			// comboScreens
			this.comboScreens.ListProperties.ColumnOnLeft = false;
			resources.ApplyResources(this.comboScreens, "comboScreens");
			this.comboScreens.Name = "comboScreens";
			this.comboScreens.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.comboScreens.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.comboScreens.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			// radioVariableEvents
			resources.ApplyResources(this.radioVariableEvents, "radioVariableEvents");
			this.radioVariableEvents.ButtonProperties.BorderOffset = 2;
			this.radioVariableEvents.Name = "radioVariableEvents";
			this.radioVariableEvents.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.radioVariableEvents.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.radioVariableEvents.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this.radioVariableEvents.TransparentBackground = true;
			this.radioVariableEvents.UseVisualStyleBackColor = false;
			// radioButtonEvents
			resources.ApplyResources(this.radioButtonEvents, "radioButtonEvents");
			this.radioButtonEvents.ButtonProperties.BorderOffset = 2;
			this.radioButtonEvents.Name = "radioButtonEvents";
			this.radioButtonEvents.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.radioButtonEvents.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.radioButtonEvents.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this.radioButtonEvents.TransparentBackground = true;
			this.radioButtonEvents.UseVisualStyleBackColor = false;
			// nGroupBox2
			this.nGroupBox2.Controls.Add(this.label1);
			this.nGroupBox2.Controls.Add(this.buttonVariableTransition);
			this.nGroupBox2.Controls.Add(this.comboButtonEvents);
			this.nGroupBox2.Controls.Add(this.radioVariableEvents);
			this.nGroupBox2.Controls.Add(this.radioButtonEvents);
			this.nGroupBox2.Controls.Add(this.textCondition);
			resources.ApplyResources(this.nGroupBox2, "nGroupBox2");
			this.nGroupBox2.Name = "nGroupBox2";
			this.nGroupBox2.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.nGroupBox2.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.nGroupBox2.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this.nGroupBox2.Style = Nevron.UI.WinForm.Controls.GroupBoxStyle.MicrosoftOffice2003;
			this.nGroupBox2.TabStop = false;
			// textCondition
			resources.ApplyResources(this.textCondition, "textCondition");
			this.textCondition.Name = "textCondition";
			this.textCondition.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.textCondition.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.textCondition.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this.textCondition.ReadOnly = true;
			// nGroupBox1
			this.nGroupBox1.Controls.Add(this.comboScreens);
			this.nGroupBox1.Controls.Add(this.buttonVariableScreen);
			this.nGroupBox1.Controls.Add(this._radioButtonVariable);
			this.nGroupBox1.Controls.Add(this._radioButtonConst);
			this.nGroupBox1.Controls.Add(this.textVariableScreen);
			resources.ApplyResources(this.nGroupBox1, "nGroupBox1");
			this.nGroupBox1.Name = "nGroupBox1";
			this.nGroupBox1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.nGroupBox1.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.nGroupBox1.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this.nGroupBox1.Style = Nevron.UI.WinForm.Controls.GroupBoxStyle.MicrosoftOffice2003;
			this.nGroupBox1.TabStop = false;
			// buttonVariableScreen
			resources.ApplyResources(this.buttonVariableScreen, "buttonVariableScreen");
			this.buttonVariableScreen.Name = "buttonVariableScreen";
			this.buttonVariableScreen.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.buttonVariableScreen.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.buttonVariableScreen.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this.buttonVariableScreen.UseVisualStyleBackColor = false;
			this.buttonVariableScreen.Click += new System.EventHandler(this.OnSelectScreenVariable);
			// _radioButtonVariable
			resources.ApplyResources(this._radioButtonVariable, "_radioButtonVariable");
			this._radioButtonVariable.ButtonProperties.BorderOffset = 2;
			this._radioButtonVariable.Name = "_radioButtonVariable";
			this._radioButtonVariable.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this._radioButtonVariable.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this._radioButtonVariable.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this._radioButtonVariable.TransparentBackground = true;
			this._radioButtonVariable.UseVisualStyleBackColor = false;
			// _radioButtonConst
			resources.ApplyResources(this._radioButtonConst, "_radioButtonConst");
			this._radioButtonConst.ButtonProperties.BorderOffset = 2;
			this._radioButtonConst.Name = "_radioButtonConst";
			this._radioButtonConst.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this._radioButtonConst.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this._radioButtonConst.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this._radioButtonConst.TransparentBackground = true;
			this._radioButtonConst.UseVisualStyleBackColor = false;
			// textVariableScreen
			resources.ApplyResources(this.textVariableScreen, "textVariableScreen");
			this.textVariableScreen.Name = "textVariableScreen";
			this.textVariableScreen.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.textVariableScreen.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.textVariableScreen.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this.textVariableScreen.ReadOnly = true;
			// nButton1
			this.nButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.nButton1, "nButton1");
			this.nButton1.Name = "nButton1";
			this.nButton1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2016Gray;
			this.nButton1.Palette.BlendStyle = Nevron.UI.BlendStyle.Lighten;
			this.nButton1.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			this.nButton1.UseVisualStyleBackColor = false;
			this.nButton1.Click += new System.EventHandler(this.OnOK);
			// TransitionEditDialog
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.nButton1);
			this.Controls.Add(this.nGroupBox2);
			this.Controls.Add(this.nGroupBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TransitionEditDialog";
			this.ShowCaptionImage = false;
			this.ShowCaptionText = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Sizable = false;
			this.SystemMenu = false;
			this.ToolWindow = true;
			this.nGroupBox2.ResumeLayout(false);
			this.nGroupBox2.PerformLayout();
			this.nGroupBox1.ResumeLayout(false);
			this.nGroupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
