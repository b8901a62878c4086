/*
 * User control that represents one RS485 device. It holds a tree node, a variables view and a
 * variables presenter, and that presenter is built from the device presenter and the
 * variable-settings presenter. GetContextMenuCommands is called twice, so the tree node and the
 * toolbar each get their own NCommand objects wired to the same presenter actions. ValidateData
 * checks the device presenter first and then the variables presenter. The variable-related objects
 * are disposed through the Disposed event, not through the components container.
 */
namespace ElreVio.InterfaceRs485.Views
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ElreVio.InterfaceRs485.Details;
    using ElreVio.InterfaceRs485.Presenters;
    using ElreVio.InterfaceRs485.Properties;
    using Owen.ExternalInterfaces;
    using Owen.ExternalInterfaces.Interfaces;

    /// <summary>
    /// View Rs485 Device for Owen RS485
    /// </summary>
    public class Rs485BaseDeviceView : UserControl, INodeContainer
    {
        #region Fields
        /// <summary>
        /// Assigned only by the internal constructor and read by almost every member.
        /// </summary>
        private readonly Rs485DevicePresenter _presenter;
        private readonly TreeNodeEx _treeNode;

        /// <summary>
        /// Panel commands
        /// </summary>
        protected readonly PanelCommands _variablesPanel;

        /// <summary>
        /// Toolbar commands
        /// </summary>
        protected readonly Nevron.UI.WinForm.Controls.NToolbar _toolBar;
        private readonly Rs485VariablesView _variablesView;
        private readonly Rs485VariablesPresenter _variablesPresenter;
        private System.ComponentModel.IContainer components;
        #endregion Fields

        #region Properties
        internal Rs485DevicePresenter Presenter => this._presenter;

        /// <summary>
        /// Tree node text
        /// </summary>
        [System.ComponentModel.Bindable(true, System.ComponentModel.BindingDirection.TwoWay)]
        public string TreeNodeText
        {
            get => this._treeNode.Text;
            set => this._treeNode.Text = value;
        }
        #endregion Properties

        #region  Methods
        /// <summary>
        /// View constructor
        /// </summary>
        protected Rs485BaseDeviceView()
        {
            // Runs only the designer setup. Used alone, it leaves the presenter, tree node and
            // views unassigned.
            InitializeComponent();
        }

        /// <summary>
        /// View constructor 
        /// </summary>
        /// <param name="presenter"></param>
        /// <param name="variableSettingsView"></param>
        internal Rs485BaseDeviceView(
          Rs485DevicePresenter presenter,
          Rs485BaseVariableView variableSettingsView)
          : this()
        {
            // This must come before the tree node is built, because GetContextMenuCommands reads
            // _presenter.Mode.
            this._presenter = presenter;
            // The tree node gets its own command array. The toolbar receives a separate array from
            // a second call further down.
            this._treeNode = new TreeNodeEx(this, this.GetContextMenuCommands())
            {
                Text = presenter.Title
            };
            // The variables presenter links the device presenter with the presenter of the
            // variable settings view.
            this._variablesPresenter = new Rs485VariablesPresenter(this._presenter, variableSettingsView.Presenter);
            this._variablesView = new Rs485VariablesView(this._variablesPresenter, variableSettingsView)
            {
                Dock = DockStyle.Fill
            };

            this._variablesPanel = this._variablesView.PanelCommands;
            // This toolbar is created empty here and filled with the view's variable commands
            // after the device toolbar is set up.
            this._variablesPanel.Toolbar = new Nevron.UI.WinForm.Controls.NToolbar()
            {
                BackgroundType = Nevron.UI.WinForm.Controls.BackgroundType.None,
                HasGripper = false,
            };

            this._toolBar = new Nevron.UI.WinForm.Controls.NToolbar()
            {
                BackgroundType = Nevron.UI.WinForm.Controls.BackgroundType.None,
                HasGripper = false,
            };

            this._toolBar.Commands.AddRange(this.GetContextMenuCommands());
            // The variables view receives this device view when it builds its commands.
            this._variablesPanel.Toolbar.Commands.AddRange(
                this._variablesView.GetVariableCommands(this).ToArray());

            // The panel, view and presenter are not in the components container, so they are
            // disposed here, in that order, when this control is disposed.
            this.Disposed += (e, m) =>
            {
                this._variablesPanel.Dispose();
                this._variablesView.Dispose();
                this._variablesPresenter.Dispose();
            };
        }

        /// <summary>
        /// Top control
        /// </summary>
        public Control TopControl => this;

        /// <summary>
        /// Content 
        /// </summary>
        public Control Content => this._variablesView;

        /// <inheritdoc/>
        public void UpdateTreeNodeText()
        {
        }

        /// <summary>
        /// Update data model
        /// </summary>
        /// <param name="error">Message about change error</param>
        public void UpdateModelFromParameters(out string error)
        {
            // The error text comes back from the device presenter through the out parameter.
            this._presenter.UpdateModelFromParameters(out error);
        }

        /// <inheritdoc/>
        public Nevron.UI.WinForm.Controls.NTreeNode GetTreeNode()
        {
            return this._treeNode;
        }

        /// <inheritdoc/>
        public IModelInfo GetModelInfo()
        {
            return this._presenter.Model;
        }

        /// <inheritdoc/>
        public ValidationResult ValidateData()
        {
            // A device-level error wins: the general message is returned and the variable
            // addresses are not checked.
            if(String.IsNullOrEmpty(this._presenter.Error) == false)
            {
                return new ValidationResult(Owen.ExternalInterfaces.Properties.Resources.String8);
            }

            // The device name is only formatted into the message for the address error case.
            // Success is returned only when both checks pass.
            if (this._variablesPresenter.IsError())
            {
                return new ValidationResult(String.Format(
                    Owen.ExternalInterfaces.Properties.Resources.InvalidAddress,
                    this._presenter.NameDevice));
            }

            return ValidationResult.Success;
        }

        /// <inheritdoc/>
        public Nevron.UI.WinForm.Controls.NCommand[] GetContextMenuCommands()
        {
            var commands = new System.Collections.Generic.List<Nevron.UI.WinForm.Controls.NCommand>();
            // Commands exist only for a polled device (Master mode). The controller's own device
            // (Slave mode) yields an empty array, leaving both the context menu and the toolbar
            // without entries. Mode is read only when the commands are built.
            if (this._presenter.Mode == Owen.ExternalInterfaces.Rs485Mode.Master)
            {
                var saveTemplate = new Nevron.UI.WinForm.Controls.NCommand(
                    new Nevron.UI.WinForm.Controls.NCommandProperties()
                    {
                        Text = Resources.SaveAsTemplate
                    })
                {
                    Properties =
                    {
                        ImageInfo =
                        {
                          Image = Resources.save_template
                        }
                    }
                };

                saveTemplate.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler((object e, Nevron.UI.WinForm.Controls.CommandEventArgs m) =>
                {
                    // Each click creates a new save-file dialog and a new file-writing service and
                    // hands them to the presenter.
                    this._presenter.OnSaveAsTemplateCommand(new ShowSaveFileDialog(), new WriteDataToFileService());
                });
                commands.Add(saveTemplate);

                var removeDevice = new Nevron.UI.WinForm.Controls.NCommand(
                    new Nevron.UI.WinForm.Controls.NCommandProperties()
                    {
                        Text = Resources.RemoveDevice
                    })
                {
                    Properties =
                    {
                        ImageInfo =
                        {
                            Image = Owen.ExternalInterfaces.Properties.Resources.remove_device
                        }
                    }
                };

                removeDevice.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler((object sender, Nevron.UI.WinForm.Controls.CommandEventArgs args) =>
                {
                    // The presenter gets this view's own tree node, so it can remove this device's
                    // node.
                    this._presenter.RemoveDeviceTreeNode(this._treeNode);
                });
                commands.Add(removeDevice);
            }

            // When the device is not in Master mode, the result is an empty array, not null.
            return commands.ToArray();
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // The components container exists only when designer-added components created it.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "Rs485BaseDeviceView";
            this.ResumeLayout(false);
        }
        #endregion Methods
    }
}
