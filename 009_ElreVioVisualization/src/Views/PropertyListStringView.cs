/*
 * A WinForms control that shows the presenter's DataCollection in an NDataGridView through a
 * BindingSource, using only the columns the presenter supplies. An AddNewRowBehavior receives
 * presenter callbacks for new items and basic-property checks, and GetData uses it to drop empty
 * rows. Mouse handlers support two reorder gestures: dragging a row asks the presenter to insert
 * it at the drop row, and Alt-clicking swaps cell values between the selected row and the clicked
 * row. MouseDown must run before MouseMove, since it records the source row and the drag threshold
 * box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElreVio.Visualization.Presenters;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces.Behaviors;
using Owen.General;

namespace ElreVio.Visualization.Views
{
    public class PropertyListStringView : UserControl
    {
        private readonly IPropertyListEditorController _presenter;
        private Rectangle _dragBoxFromMouseDown;
        private int _rowIndexFromMouseDown;
        private int _rowIndexOfItemUnderMouseToDrop;
        private readonly AddNewRowBehavior _addNewRowBehavior;
        private IContainer components;
        private NDataGridView dataGridListString;

        public PropertyListStringView()
        {
            InitializeComponent();
        }

        internal PropertyListStringView(IPropertyListEditorController presenter)
            : this()
        {
            _presenter = presenter;


            // The BindingSource below is created in this container, so Dispose releases it
            // together with the control.
            components = new ContainerThatFirstClearBindings(this);
            dataGridListString.AutoGenerateColumns = false;
            // Runs after InitializeComponent via this(), so this overrides the
            // EnableWithoutHeaderText set there.
            dataGridListString.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;


            foreach (var item in _presenter.GetColumns().Cast<DataGridViewColumn>())
            {
                dataGridListString.Columns.Add(item);
            }

            dataGridListString.DataSource = new BindingSource(components) {DataSource = presenter.DataCollection};

            // The first callback reports whether a cell's bound property is basic; the second
            // creates an item through the presenter.
            _addNewRowBehavior = new AddNewRowBehavior(this, dataGridListString,

                cell => presenter.IsPropertyBasic(cell.OwningRow.DataBoundItem, cell.OwningColumn.DataPropertyName),
                () => presenter.AddNewItem())
            {
                NullCellValue = presenter.NullDataValue,
            };
            _addNewRowBehavior.Optimize();
        }

        internal IEnumerable GetData()
        {
            // The LINQ query is lazy, so rows are filtered when the caller enumerates the result.
            return _addNewRowBehavior.GetNotEmptyRows(dataGridListString.Rows.Cast<DataGridViewRow>())
                .Select(item => item.DataBoundItem);
        }

        private void OnDataGridListString_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;

            // A drag starts only once the pointer leaves the box centred on the press point. With
            // a 4x4 DragSize and a press at (100,50), the box spans (98,48) to (102,52). An empty
            // box means the press missed every row.
            if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                dataGridListString.DoDragDrop(dataGridListString.Rows[_rowIndexFromMouseDown], DragDropEffects.Move);
            }
        }

        private void OnDataGridListString_MouseDown(object sender, MouseEventArgs e)
        {
            _rowIndexFromMouseDown = dataGridListString.HitTest(e.X, e.Y).RowIndex;
            if (_rowIndexFromMouseDown != -1)
            {
                var dragSize = SystemInformation.DragSize;
                _dragBoxFromMouseDown = new Rectangle(new Point(e.X - dragSize.Width/2, e.Y - dragSize.Height/2), dragSize);
            }
            else
                _dragBoxFromMouseDown = Rectangle.Empty;

            // Equality means Alt must be held alone; Alt+Ctrl does not swap.
            if (Control.ModifierKeys == Keys.Alt)
            {
                if (_rowIndexFromMouseDown < 0 || dataGridListString.SelectedRows.Count != 1)
                    return;
                int allrows = dataGridListString.RowCount;
                // Rows[0] exists here, because the press hit a row.
                int columns = dataGridListString.Rows[0].Cells.Count; 
                int currentrow = dataGridListString.SelectedRows[0].Index;
                // The last grid row is never swapped, either as the clicked row or as the selected
                // row.
                if (_rowIndexFromMouseDown == allrows - 1 || currentrow == allrows - 1 || dataGridListString.SelectedRows.Count != 1)
                    return;
                DataGridViewRow row1 = dataGridListString.Rows[currentrow];
                DataGridViewRow row2 = dataGridListString.Rows[_rowIndexFromMouseDown];
                // Column 0 is skipped. Only cell values move, so the rows themselves keep their
                // positions.
                for (int i = 1; i < columns; i++)
                {
                    var temp = row1.Cells[i].Value;
                    row1.Cells[i].Value = row2.Cells[i].Value;
                    row2.Cells[i].Value = temp;
                }
            }

        }

        private void OnDataGridListString_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void OnDataGridListString_DragDrop(object sender, DragEventArgs e)
        {
            var clientPoint = dataGridListString.PointToClient(new Point(e.X, e.Y));
            // DragEventArgs gives screen coordinates, so they are converted to grid client
            // coordinates before HitTest.
            _rowIndexOfItemUnderMouseToDrop = dataGridListString.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            // Drops outside any row, or onto the last grid row, are ignored.
            if (_rowIndexOfItemUnderMouseToDrop < 0 || _rowIndexOfItemUnderMouseToDrop >= dataGridListString.RowCount - 1) 
                return;

            if (e.Effect == DragDropEffects.Move)
            {
                // This is the row passed to DoDragDrop in MouseMove. Its bound item goes to the
                // presenter, which performs the insert.
                var rowToMove = e.Data.GetData(typeof (DataGridViewRow)) as DataGridViewRow;
                if (rowToMove != null)
                    _presenter.InsertRow(_rowIndexOfItemUnderMouseToDrop, rowToMove.DataBoundItem);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var headerCellStyle = new DataGridViewCellStyle();
            var defaultCellStyle = new DataGridViewCellStyle();
            var rowsCellStyle = new DataGridViewCellStyle();
            this.dataGridListString = new NDataGridView();
            ((ISupportInitialize)(this.dataGridListString)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridListString
            // 
            this.dataGridListString.AllowDrop = true;
            this.dataGridListString.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridListString.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridListString.BackgroundColor = Color.FromArgb(225, 225, 225);
            this.dataGridListString.BorderStyle = BorderStyle.None;
            this.dataGridListString.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridListString.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dataGridListString.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridListString.DefaultCellStyle = defaultCellStyle;
            this.dataGridListString.Dock = DockStyle.Fill;
            this.dataGridListString.GridColor = Color.FromArgb(180, 180, 180);
            this.dataGridListString.Location = new Point(0, 0);
            this.dataGridListString.Name = "dataGridListString";
            this.dataGridListString.RowHeadersVisible = false;
            this.dataGridListString.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            rowsCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridListString.RowsDefaultCellStyle = rowsCellStyle;
            this.dataGridListString.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridListString.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridListString.Size = new Size(306, 155);
            this.dataGridListString.TabIndex = 0;
            this.dataGridListString.DragDrop += new DragEventHandler(this.OnDataGridListString_DragDrop);
            this.dataGridListString.DragOver += new DragEventHandler(this.OnDataGridListString_DragOver);
            this.dataGridListString.MouseDown += new MouseEventHandler(this.OnDataGridListString_MouseDown);
            this.dataGridListString.MouseMove += new MouseEventHandler(this.OnDataGridListString_MouseMove);
            // 
            // PropertyListStringView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridListString);
            this.Name = "PropertyListStringView";
            this.Size = new Size(306, 155);
            ((ISupportInitialize)(this.dataGridListString)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
