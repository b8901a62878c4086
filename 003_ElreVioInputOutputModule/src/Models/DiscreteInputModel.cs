/*
 * Models one discrete input: a filter time constant, a user comment and a modified flag. When the
 * input supports a filter, GetDeviceParameters produces a single "d.Cnt" parameter carrying the
 * current filter value. It subscribes to that parameter so values read back are parsed into the
 * filter. Parse failures are collected as messages that GetErrors joins for display. Snapshots
 * convert the state to and from a plain object.
 */
namespace ElreVio.InputOutputModule.Models
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;

    using Owen.ExternalInterfaces;
    using Owen.ExternalInterfaces.Interfaces;
    using Owen.ExternalInterfaces.Properties;

    /// <inheritdoc />
    [Serializable]
    public sealed class DiscreteInputModel : IModelInfo
    {
        /// <summary>
        /// Флаг изменения модели.
        /// </summary>
        [NonSerialized]
        private bool _isModified;
        /// <summary>
        /// Значение постоянной времени фильтра.
        /// </summary>
        private int _filter;
        /// <summary>
        /// Комментарий пользователя.
        /// </summary>
        private string _comment;
        /// <summary>
        /// Индекс записи конфигурации дискретного входа ЩУ.
        /// </summary>
        private readonly int _parameterIndex;
        /// <summary>
        /// Коллекция ошибок для отображения пользователю.
        /// </summary>
        [NonSerialized]
        private List<string> _errorMessages;
        /// <summary>
        /// Data serialized without this field still deserializes, and the flag is then false, so no
        /// filter parameter is produced.
        /// </summary>
        [OptionalField(VersionAdded = 1)]
        private bool _isFilter;

        internal bool IsFilter
        {
            get => this._isFilter;
            set => this._isFilter = value;
        }

        /// <summary>
        /// Возвращает или задает значение постоянной времени фильтра.
        /// </summary>
        public int Filter
        {
            get => this._filter;
            set
            {
                // Unlike Comment, assigning the same value still marks the model as modified.
                this._filter = value;
                this._isModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает комментарий пользователя.
        /// </summary>
        public string Comment
        {
            get => this._comment;
            set
            {
                // Two nulls compare equal, so clearing an empty comment does not mark the model as
                // modified.
                if (string.Equals(this._comment, value, StringComparison.CurrentCulture))
                {
                    return;
                }

                this._comment = value;
                this._isModified = true;
            }
        }

        /// <summary>
        /// Создает экземпляр класса модели дискретного входа ЩУ по умолчанию.
        /// </summary>
        /// <param name="parameterIndex">Индекс записи конфигурации дискретного входа ЩУ.</param>
        /// <param name="isFilter">Флаг, указывающий на наличие параметра фильтра во входа ЩУ.</param>
        public DiscreteInputModel(int parameterIndex, bool isFilter)
        {
            // A new model starts with a filter of 10 and no comment.
            this._filter = 10;
            this._isFilter = isFilter;
            this._parameterIndex = parameterIndex;
            _errorMessages = new List<string>();
        }

        /// <summary>
        /// The chained constructor sets the index, the filter flag and a new error list; the filter
        /// and comment are then copied, and IsModified stays false.
        /// </summary>
        internal DiscreteInputModel(DiscreteInputModelSnapshot snapshot)
            : this(snapshot.ParameterIndex, snapshot.IsFilter)
        {
            this._filter = snapshot.Filter;
            this._comment = snapshot.Comment;
        }

        public DiscreteInputModelSnapshot CreateSnapshot()
        {
            return new DiscreteInputModelSnapshot(this._filter, this._comment, this._parameterIndex, this._isFilter);
        }

        /// <summary>
        /// The error list is not serialized, so it is created again here; without this,
        /// GetDeviceParameters would fail on Clear.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            _errorMessages = new List<string>();
        }

        /// <summary>
        /// Messages are separated by "&lt;br/&gt;", and an empty string is returned when there are
        /// none.
        /// </summary>
        internal string GetErrors()
        {
            return string.Join("<br/>", _errorMessages);
        }

        /// <inheritdoc />
        public bool IsModified
        {
            get => this._isModified;
            set => this._isModified = value;
        }

        /// <inheritdoc />
        public IModelInfo ParentModelInfo => null;

        /// <inheritdoc />
        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            //// Группу каналов здесь не создаём.
            return null;
        }

        /// <inheritdoc />
        public IList<IModelInfo> GetModelChildren()
        {
            //// Дочерние вкладки у нас нет.
            return new List<IModelInfo>();
        }

        /// <inheritdoc />
        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // Because this is an iterator, errors are cleared only when enumeration starts, not
            // when the method is called.
            _errorMessages.Clear();
            if (!this._isFilter)
            {
                yield break;
            }

            var parameter = parameterFactory.Create("d.Cnt", typeof(byte), this._parameterIndex);
            parameter.Value = this._filter.ToString(CultureInfo.CurrentCulture);
            //// ReSharper disable once PossibleNullReferenceException
            parameter.ValueChanged += this.OnFilterValueChanged;
            yield return parameter;
        }

        /// <summary>
        /// A successful parse sets the filter field directly and does not set IsModified. For
        /// example, "12" becomes 12, while "1.5" fails under NumberStyles.Integer; the filter is
        /// then left unchanged and a message naming the parameter is added.
        /// </summary>
        private void OnFilterValueChanged(object sender, EventArgs eventArgs)
        {
            var parameter = (IParameter)sender;
            Exception ex = null;
            try
            {
                this._filter = int.Parse(
                    parameter.Value,
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture);
            }
            catch (ArgumentException e)
            {
                ex = e;
            }
            catch (FormatException e)
            {
                ex = e;
            }
            catch (OverflowException e)
            {
                ex = e;
            }

            if (ex != null)
            {
                _errorMessages.Add(
                    $"<b>{Resources.ReadFromParameterError} {parameter.Name}.</b> {ex.GetBaseException().Message}");
            }
        }
    }
}
