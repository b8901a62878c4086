namespace ElreVio.InputOutputModule.Views
{
    using System;
    using System.ComponentModel;
    using MVP;
    using Owen.ExternalInterfaces;
    using Owen.ExternalInterfaces.Interfaces;
    using ElreVio.InputOutputModule.Presenters;
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;
    using ElreVio.InputOutputModule.Properties;
    using ElreVio.InputOutputModule.Enums;
    
    /// <summary>
    /// Представляет класс <see cref="DiscreteInputView" />, реализующий представление параметров
    /// конфигурации универсального входа в режиме дискретного входа.
    /// </summary>
    public partial class DiscreteInputView : UserControl, INodeContainer
    {
        private readonly DiscreteInputPresenter _presenter;
        private readonly TreeNodeEx _treeNode;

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
            // The errors are read before UpdateValues runs, so they describe the model as it was
            // before the update.
            error = _presenter.Model.GetErrors();
            _presenter.UpdateValues();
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
            return ValidationResult.Success;
        }

        /// <summary>
        /// Used by the designer; it leaves the presenter and tree node null.
        /// </summary>
        public DiscreteInputView()
        {
            InitializeComponent();
        }

        internal DiscreteInputView(DiscreteInputPresenter presenter)
            : this()
        {
            if (presenter == null)
            {
                throw new ArgumentNullException("presenter");
            }

            // Created here so that the designer's Dispose also disposes the binding source; the
            // parameterless constructor leaves components null.
            components = new Container();
            _presenter = presenter;
            _treeNode = new TreeNodeEx(this, new NCommand[0]);

            var bs = new BindingSource(components)
            {
                presenter
            };

            // The property names come from lambdas, so renaming a property keeps the binding in
            // step.
            commentTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => commentTextBox.Text), bs, BaseViewModel.GetPropertyName(() => presenter.Comment));
            // The filter is bound as text; turning it into a value is left to the presenter.
            filterTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => filterTextBox.Text), bs, BaseViewModel.GetPropertyName(() => presenter.FilterAsString));

            // Set once at construction, so the panel does not follow later changes to
            // FilterVisibled.
            panel1.Visible = presenter.FilterVisibled;

            // The presenter reports input errors through this command, and the message box opens
            // over this view.
            presenter.SetShowErrorMessageCommand(new ActionCommand<string>(message =>
                MessageBoxEx.Show(message, Resources.InputError, MessageBoxButtons.OK, OwenSystemImages.Exclamation, this)
                ));

            this.Disposed += (sender, args) =>
            {
                _treeNode.Dispose();
            };
        }
    }
}
