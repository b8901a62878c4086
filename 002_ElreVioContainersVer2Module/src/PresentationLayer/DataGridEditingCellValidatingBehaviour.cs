using System;
using System.Drawing;
using System.Windows.Forms;
using MVP;
using Owen.ExternalInterfaces;

namespace ElreVio.ContainersVer2Module.PresentationLayer
{
    internal sealed class DataGridEditingCellValidatingBehaviour
    {
        private DataGridViewCell _editingCell;
        private readonly ErrorProvider _errorProvider;
        private Control _editingControl;

        public DataGridEditingCellValidatingBehaviour(ErrorProvider errorProvider)
        {
            _editingCell = null;
            _editingControl = null;
            _errorProvider = errorProvider;
        }

        /// <summary>
        /// Этот метод необходимо вызывать, когда контрол будет загружен и готов.
        /// </summary>
        /// <param name="dataGridView"></param>
        internal void AttachTo(DataGridView dataGridView)
        {
            dataGridView.EditingControlShowing += DataGridViewOnEditingControlShowing;
            // Remembers the cell so EditingControlShowing can find its bound row; that handler
            // throws if this was not raised first.
            dataGridView.CellBeginEdit += (sender, args) =>
            {
                _editingCell = dataGridView.Rows[args.RowIndex].Cells[args.ColumnIndex];
            };
            dataGridView.CellEndEdit += (sender, args) => DataGridViewOnCellEndEdit();
            dataGridView.CellValidating += DataGridViewOnCellValidating;
            // On leaving the grid, a pending edit is committed only when the editing control shows
            // no error, otherwise it is rolled back.
            dataGridView.Leave += (e, i) =>
            {
                if (CanConfirmChanges())
                    dataGridView.EndEdit();
                else
                    dataGridView.CancelEdit();
            };
        }

        #region Event handlers

        /// <summary>
        /// Срабатывает, когда контрол готов к редактированию.
        /// </summary>
        /// <param name="sender">Объект, в котором произошло событие (DataGridView).</param>
        /// <param name="dataGridViewEditingControlShowingEventArgs"></param>
        private void DataGridViewOnEditingControlShowing(
            object sender, DataGridViewEditingControlShowingEventArgs dataGridViewEditingControlShowingEventArgs)
        {
            // Without a cell from CellBeginEdit there is no row to fetch a validator from.
            if (_editingCell == null)
            {
                // Событие CellBeginEdit не было вызвано, но почему то вызвано это событие.
                // Брошу исключение, чтобы можно было отловить этот случай.
                throw new InvalidOperationException();
            }

            // Сделал ссылку на редактируемый контрол.
            _editingControl = dataGridViewEditingControlShowingEventArgs.Control;

            // Достал функцию валидации для параметра ячейки.
            var validator = GetDataBoundItemValidator();

            // Для I-Tech контролов.
            _errorProvider.SetIconPadding(_editingControl, -_errorProvider.Icon.Width);

            // Сразу выполнил валидацию, если контрол был не изменен, то валидация не будет выполнена
            // при первом вызове. 
            SetError(_editingControl, validator);

            // Подписал нужно на TextChanged, чтобы отображать ошибки, если их несколько на одном параметре,
            // т.к. для ErrorProvider для одного контрола можно указать только одну ошибку. В последующих 
            // вызовах заменится отображаемая ошибка.
            // Дополнительно, подписываемся на это событие, т.к. { DataGridView.EditingControlShowing не
            // решает проблему окончания редактирования ячейки по перемещению курсора мыши на другую }.
            // Кроме того, нужно для IP адреса и времени, которые Resin делает сами. Они не вызывают
            // событие CellValidating/
            if (!(_editingControl is DataGridViewComboBoxEditingControl))
                _editingControl.TextChanged += OnEditingControlOnTextChanged;
        }

        /// <summary>
        /// Срабатывает, когда завершается редактирование одной ячейки.
        /// </summary>
        private void DataGridViewOnCellEndEdit()
        {
            // Clear removes every error shown by this provider, not only the editing control's.
            _errorProvider?.Clear(); // Если уже был создан ErrorProvider.

            // The handler added in EditingControlShowing must be removed here, or a reused editing
            // control would validate once per subscription.
            if (_editingControl != null)
            {
                // Отписались, чтобы одна подписка не накладывалась на другую.
                _editingControl.TextChanged -= OnEditingControlOnTextChanged;
            }
        }

        /// <summary>
        /// Срабатывает, когда был изменен текст в контроле при вводе пользователем.
        /// </summary>
        /// <param name="sender">Контрол, в котором пользователь изменил текст.</param>
        /// <param name="e"></param>
        private void OnEditingControlOnTextChanged(object sender, EventArgs e)
        {
            // Uses the cell saved at CellBeginEdit, so it validates against the row being edited
            // even though sender is only the control.
            var editingControl = (Control)sender;
            var validator = GetDataBoundItemValidator();
            SetError(editingControl, validator);
        }

        /// <summary>
        /// Срабатывает при проверке значения ячейки перед завершением редактирования. В этом методе выполняется валидация
        /// введенного значения.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="dataGridViewCellValidatingEventArgs"></param>
        private void DataGridViewOnCellValidating(
            object sender, DataGridViewCellValidatingEventArgs dataGridViewCellValidatingEventArgs)
        {
            var dataGridView = (DataGridView)sender;
            var editingCell = dataGridView.Rows[dataGridViewCellValidatingEventArgs.RowIndex].Cells[dataGridViewCellValidatingEventArgs.ColumnIndex];
            // The bound row must be a BaseViewModelWithValidation; any other item makes this cast
            // throw. A null validator means the column has no rules and the value is accepted.
            var validator = ((BaseViewModelWithValidation)editingCell.OwningRow.DataBoundItem).GetValidator(editingCell.OwningColumn.DataPropertyName);
            if (validator == null)
                return;

            // Cancel keeps the cell in edit mode until the formatted value passes.
            dataGridViewCellValidatingEventArgs.Cancel = !validator(dataGridViewCellValidatingEventArgs.FormattedValue).IsSuccessful;
        }
        #endregion
        #region Helper functions

        private Func<object, ValidationResult> GetDataBoundItemValidator()
        {
            return ((BaseViewModelWithValidation)_editingCell.OwningRow.DataBoundItem)
                .GetValidator(_editingCell.OwningColumn.DataPropertyName);
        }

        private void SetError(Control editingControl, Func<object, ValidationResult> validator)
        {
            // A null validator or a null message sets an empty error, which hides the icon.
            var validationResult = validator?.Invoke(editingControl.Text);
            _errorProvider.SetError(editingControl, validationResult?.Message);
        }

        #endregion
        /// <summary>
        /// False before any cell has been edited, so Leave then cancels rather than commits.
        /// </summary>
        public bool CanConfirmChanges()
        {
            return _editingControl != null && string.IsNullOrEmpty(_errorProvider.GetError(_editingControl));
        }
    }
}
