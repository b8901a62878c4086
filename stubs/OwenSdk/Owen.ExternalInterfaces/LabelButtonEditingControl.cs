// Stand-in for the IDE SDK's grid cell editor of a label and a button: the button runs the presenter's
// edit and a changed value goes back to the grid.
using System;
using System.Windows.Forms;

namespace Owen.ExternalInterfaces
{
    public class LabelButtonEditingControl : UserControl, IDataGridViewEditingControl
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly Button _button = new Button { Dock = DockStyle.Right, Width = 24, Text = "..." };
        private ILabelButtonEditingPresenter _presenter;

        public LabelButtonEditingControl()
        {
            Controls.Add(_label);
            Controls.Add(_button);
            _button.Click += OnButtonClick;
        }

        public ILabelButtonEditingPresenter Presenter
        {
            get => _presenter;
            set
            {
                _presenter = value;
                _label.Text = value?.Text;
            }
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get => _presenter?.Value;
            set { }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor => Cursor;

        public bool RepositionEditingControlOnValueChange => false;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey) => !dataGridViewWantsInputKey;

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => EditingControlFormattedValue;

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            if (_presenter == null || !_presenter.Edit())
            {
                return;
            }
            _label.Text = _presenter.Text;
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }
    }
}
