namespace ElreVio.InputOutputModule.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ElreVio.InputOutputModule.Enums;
    using ElreVio.InputOutputModule.Presenters;
    using ElreVio.InputOutputModule.Properties;
    using Nevron.UI.WinForm.Controls;
    using Owen.ExternalInterfaces;
    using Owen.ExternalInterfaces.Interfaces;

    /// <summary>
    /// Представляет класс <see cref="AnalogInputView"/>, реализующий представление параметров
    /// конфигурации универсального входа в режиме аналогового входа.
    /// <para>
    /// Low-level представление.
    /// </para>
    /// </summary>
    public partial class AnalogInputView : UserControl, INodeContainer
    {
        private readonly AnalogInputPresenter _presenter;
        private readonly TreeNodeEx _treeNode;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogInputView"/> class.
        /// </summary>
        public AnalogInputView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogInputView"/> class.
        /// </summary>
        public AnalogInputView(AnalogInputPresenter presenter, IDeviceDescriptor descriptor)
            : this()
        {
            _presenter = presenter;
            _treeNode = new TreeNodeEx(this, new NCommand[0]);
            // The list must be filled before UpdateView, because SelectedItem only selects a value
            // already in the list.
            this.workModeCombobox.FillComboBox<TypeInputEnum>();
            var deviceDescription = descriptor.GetDeviceDescription();
            // The sensor list comes from the device description, so it offers only the types that
            // description returns.
            var typesSensors = deviceDescription.GetComboBoxItemsForDevice<TypeSensorEnum>();
            this.sensorCombobox.Items.AddRange(typesSensors);
            this.workModeCombobox.SelectedIndexChanged += this.OnWorkModeComboboxSelectedIndexChanged;
            this.sensorCombobox.SelectedIndexChanged += this.OnSensorComboboxSelectedIndexChanged;
            this.filterTextBox.Validating += this.OnFilterTextBoxValidating;
            this.level0TextBox.Validating += this.OnLevel0TextBoxValidating;
            this.level1TextBox.Validating += this.OnLevel1TextBoxValidating;
            this.lowTextBox.Validating += this.OnLowTextBoxValidating;
            this.highTextBox.Validating += this.OnHighTextBoxValidating;
            this.dotTextBox.Validating += this.OnDotTextBoxValidating;
            this.commentTextBox.Validated += this.OnCommentTextBoxValidated;
            // The selection handlers are attached before this call, so the selections made in
            // UpdateView also pass through them and set which sensor fields are enabled.
            this.UpdateView();
            // Called directly so the group enabling matches the mode even when setting the
            // selection raised no change event.
            this.ApplyWorkModeVisualChanges(_presenter.WorkMode);
            // The tree node is not held in components, so the view disposes it itself when it is
            // disposed.
            this.Disposed += (sender, args) =>
            {
                _treeNode.Dispose();
            };
        }

        /// <summary>
        /// Определяет корневой элемент пользовательского элемента управления.
        /// </summary>
        /// <value>
        /// <c>null</c>.
        /// </value>
        public Control TopControl
        {
            get { return null; }
        }

        /// <summary>
        /// Определяет пользовательский элемент управления, содержащий вкладки.
        /// </summary>
        /// <value>
        /// Пользовательский элемент управления, содержащий вкладки.
        /// </value>
        public Control Content
        {
            get { return this; }
        }

        /// <summary>
        /// Обработчик события, вызываемый при изменении типа датчика входа.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументов события.</param>
        private void OnSensorComboboxSelectedIndexChanged(object sender, EventArgs e)
        {
            var sensorType = (TypeSensorEnum)this.sensorCombobox.SelectedItem;
            _presenter.SensorType = sensorType;
            // With sensor type Four the limit boxes are disabled and cannot be validated, so their
            // text is reloaded from the presenter here.
            if (sensorType == TypeSensorEnum.Four)
            {
                this.lowTextBox.Text = _presenter.LowLimitAsString;
                this.highTextBox.Text = _presenter.HighLimitAsString;
            }

            // The decimal point is editable only for Current; the limits are editable for every
            // sensor type except Four.
            this.dotLabel.Enabled = this.dotTextBox.Enabled = sensorType == TypeSensorEnum.Current;
            this.lowLabel.Enabled = this.lowTextBox.Enabled = sensorType != TypeSensorEnum.Four;
            this.highLabel.Enabled = this.highTextBox.Enabled = sensorType != TypeSensorEnum.Four;
        }

        /// <summary>
        /// Обработчик события, вызываемый при изменении режима работы варианта конфигурации входа.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументов события.</param>
        private void OnWorkModeComboboxSelectedIndexChanged(object sender, EventArgs e)
        {
            var modeWork = (TypeInputEnum)this.workModeCombobox.SelectedItem;
            try
            {
                // The presenter may refuse the new mode by throwing.
                _presenter.WorkMode = modeWork;
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(exception.Message, Resources.InputError, MessageBoxButtons.OK, OwenSystemImages.Exclamation, this);

                // Вернем отображение data-binding
                this.UpdateView();
            }

            // Determine what changes need to happen in the visual
            // state of the form based on the new mode.
            this.ApplyWorkModeVisualChanges(_presenter.WorkMode);
        }

        /// <summary>
        /// Обработчик события, вызываемый после ввода пользователем комментария.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументов события.</param>
        private void OnCommentTextBoxValidated(object sender, EventArgs e)
        {
            // The comment goes through Validated, not Validating, so any text is taken without a
            // check.
            _presenter.Comment = this.commentTextBox.Text;
        }

        /// <summary>
        /// Обработчик события, вызываемый после ввода пользователем значения положения десятичной точки.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументов события.</param>
        private void OnDotTextBoxValidating(object sender, CancelEventArgs e)
        {
            // Each Validating handler follows one rule: on a rejected entry it shows the message
            // and cancels, which keeps focus in the box.
            try
            {
                _presenter.ApplyDotValue(this.dotTextBox.Text);
            }
            catch (Exception exception)
            {
                e.Cancel = true;
                this.ShowErrorMessage(exception.Message);
            }

            // The box is always rewritten from the presenter, so a rejected entry is replaced by
            // the last accepted value and an accepted one shows in the presenter's format.
            this.dotTextBox.Text = _presenter.DotValueAsString;
        }

        /// <summary>
        /// Обработчик события, вызываемый после ввода пользователем значения верхней границы.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументов события.</param>
        private void OnHighTextBoxValidating(object sender, CancelEventArgs e)
        {
            try
            {
                _presenter.ApplyHighLimit(this.highTextBox.Text);
            }
            catch (Exception exception)
            {
                this.ShowErrorMessage(exception.Message);
                e.Cancel = true;
            }

            // данные в модели содержат округление с точностью параметра
            this.highTextBox.Text = _presenter.HighLimitAsString;
        }

        /// <summary>
        /// Обработчик события, вызываемый после ввода пользователем значения нижней границы.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументов события.</param>
        private void OnLowTextBoxValidating(object sender, CancelEventArgs e)
        {
            try
            {
                _presenter.ApplyLowLimit(this.lowTextBox.Text);
            }
            catch (Exception exception)
            {
                this.ShowErrorMessage(exception.Message);
                e.Cancel = true;
            }

            // данные в модели содержат округление с точностью параметра
            this.lowTextBox.Text = _presenter.LowLimitAsString;
        }

        /// <summary>
        /// Обработчик события, вызываемый после ввода пользователем значения дискретного входа (уровень 1).
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументов события.</param>
        private void OnLevel1TextBoxValidating(object sender, CancelEventArgs e)
        {
            try
            {
                _presenter.ApplyLevel1(this.level1TextBox.Text);
            }
            catch (Exception exception)
            {
                this.ShowErrorMessage(exception.Message);
                e.Cancel = true;
            }

            // данные в модели содержат округление с точностью параметра
            this.level1TextBox.Text = _presenter.Level1AsString;
        }

        /// <summary>
        /// Обработчик события, вызываемый после ввода пользователем значения дискретного входа (уровень 0).
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументов события.</param>
        private void OnLevel0TextBoxValidating(object sender, CancelEventArgs e)
        {
            try
            {
                _presenter.ApplyLevel0(this.level0TextBox.Text);
            }
            catch (Exception exception)
            {
                this.ShowErrorMessage(exception.Message);
                e.Cancel = true;
            }

            // данные в модели содержат округление с точностью параметра
            this.level0TextBox.Text = _presenter.Level0AsString;
        }

        /// <summary>
        /// Обработчик события, вызываемый после ввода пользователем значения постоянной фильтра.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументов события.</param>
        private void OnFilterTextBoxValidating(object sender, CancelEventArgs e)
        {
            try
            {
                _presenter.ApplyFilter(this.filterTextBox.Text);
            }
            catch (Exception exception)
            {
                this.ShowErrorMessage(exception.Message);
                e.Cancel = true;
            }

            // данные в модели содержат округление с точностью параметра
            this.filterTextBox.Text = _presenter.FilterAsString;
        }

        /// <summary>
        /// Обновляет визуализацию представления для отображения значений
        /// параметров варианта конфигурации универсального входа из модели.
        /// </summary>
        private void UpdateView()
        {
            this.workModeCombobox.SelectedItem = _presenter.WorkMode;
            this.filterTextBox.Text = _presenter.FilterAsString;
            // The sensor type is set after the work mode.
            this.sensorCombobox.SelectedItem = _presenter.SensorType;
            // The limits are written after the sensor type, so they show the presenter's values
            // whatever the sensor handler wrote.
            this.lowTextBox.Text = _presenter.LowLimitAsString;
            this.highTextBox.Text = _presenter.HighLimitAsString;
            this.dotTextBox.Text = _presenter.DotValueAsString;
            this.level0TextBox.Text = _presenter.Level0AsString;
            this.level1TextBox.Text = _presenter.Level1AsString;
            this.commentTextBox.Text = _presenter.Comment;
        }

        /// <summary>
        /// Обновляет отображение структуры дерева, соответствующего параметрам текущего варианта конфигурации
        /// универсального входа.
        /// </summary>
        public void UpdateTreeNodeText()
        {
            // Заголовочные узлы обновляются представлением ветви группы параметров.
        }

        /// <summary>
        /// Выполняет проверку данных ввода представления варианта конфигурации универсального входа.
        /// </summary>
        /// <param name="error">Сообщение об ошибках ввода представления варианта конфигурации универсального входа
        /// (<c>null</c>, если ошибок нет).</param>
        public void UpdateModelFromParameters(out string error)
        {
            // Only reports what the presenter has gathered; it writes nothing to the model.
            error = _presenter.Errors;
        }

        /// <summary>
        /// Возвращает <see cref="NTreeNode"/>, соответствующий
        /// вкладке представления варианта конфигурации универсального входа.
        /// </summary>
        /// <returns>
        /// Объект <see cref="NTreeNode"/>, соответствующий
        /// вкладке представления параметров конфигурации универсального входа.
        /// </returns>
        public NTreeNode GetTreeNode()
        {
            return _treeNode;
        }

        /// <summary>
        /// Возвращает модель представления варианта конфигурации универсального входа.
        /// </summary>
        /// <returns>
        /// Объект класса, реализующий интерфейс <see cref="IModelInfo"/>, соответствующий
        /// модели представления параметров конфигурации универсального входа.
        /// </returns>
        public IModelInfo GetModelInfo()
        {
            return _presenter.Model;
        }

        /// <summary>
        /// Проверяет данные ввода представления варианта конфигурации универсального входа.
        /// </summary>
        /// <returns>
        /// Результат валидации данных ввода представления варианта конфигурации универсального входа.
        /// </returns>
        public ValidationResult ValidateData()
        {
            // Always succeeds; entries are checked field by field in the Validating handlers, and
            // the remaining errors are reported by UpdateModelFromParameters.
            return ValidationResult.Success;
        }

        /// <summary>
        /// Меняет визуальное оформление вкладки параметров конфигурации
        /// на основе выбранного режима работы варианта конфигурации входа.
        /// </summary>
        /// <param name="workMode">Режим работы входа.</param>
        private void ApplyWorkModeVisualChanges(TypeInputEnum workMode)
        {
            // At most one group is enabled; for any mode other than Analogue or Discret, both are
            // disabled.
            this.analogGroupBox.Enabled = workMode == TypeInputEnum.Analogue;
            this.discreteGroupBox.Enabled = workMode == TypeInputEnum.Discret;
        }

        /// <summary>
        /// Отображает пользователю сообщение об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибки.</param>
        private void ShowErrorMessage(string message)
        {
            // The message box is owned by this view, so it opens over it.
            MessageBoxEx.Show(message, Resources.InputError, MessageBoxButtons.OK, OwenSystemImages.Exclamation, this);
        }
    }
}
