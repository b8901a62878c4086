/*
 * Hosts a DateTimePicker as a DataGridView cell editor and shows and exchanges values as text. The
 * text uses the current culture's short date pattern followed by its long time pattern. Text and
 * the formatted value are both derived from Value, and setting Text has no effect. Every change of
 * Value marks the grid's current cell dirty, so the grid knows the edit must be committed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ElreVio.ContainersVer2Module.PresentationLayer
{
    public class DataGridViewDateTimeCellEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        private DataGridView _dataGridView;
        /// <summary>
        /// Set by OnValueChanged, and reset by the grid through EditingControlValueChanged.
        /// </summary>
        private bool _valueChanged;
        private int _rowIndex;

        public DataGridView EditingControlDataGridView
        {
            get { return _dataGridView; }
            set { _dataGridView = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public int EditingControlRowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }

        public DataGridViewDateTimeCellEditingControl()
        {
            Format = DateTimePickerFormat.Custom;
            CultureInfo info = CultureInfo.CurrentCulture;
            // With the invariant culture, this gives "MM/dd/yyyy HH:mm:ss".
            CustomFormat = info.DateTimeFormat.ShortDatePattern + " " + info.DateTimeFormat.LongTimePattern;
        }

        public override string Text
        {
            get { return Value.ToString(CustomFormat); }
            // Assignments are ignored, so Text always reflects Value and cannot drift from it.
            set { }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public object EditingControlFormattedValue
        {
            get { return Value.ToString(CustomFormat); }
            set
            {
                string newValue = value as string;

                // A value that is not a string, including null, leaves Value unchanged.
                if (newValue == null) return;

                try
                {
                    // DateTime.Parse uses the current culture, the same culture that built
                    // CustomFormat.
                    Value = DateTime.Parse(newValue);
                }
                catch
                {
                    // If parsing fails, Value is set to the current time before the exception is
                    // rethrown to the grid.
                    Value = DateTime.Now;
                    throw;
                }
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // The context is ignored, and the same text as EditingControlFormattedValue is
            // returned.
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops the modifier bits, so Shift+Left still matches Left.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    // The picker keeps the arrow, Home, End and page keys to move through and
                    // change date parts.
                    return true;
                default:
                    // Any other key goes to the picker only when the grid does not want it.
                    return !dataGridViewWantsInputKey;
            }
        }

        /// <summary>
        /// Nothing is prepared here, and selectAll is ignored.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            _valueChanged = true;
            // EditingControlDataGridView must already be set, or this line throws
            // NullReferenceException.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
