using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Снимок свойств элемента
    /// </summary>
    public class ElementPropertySnapshot
    {
        /// <summary>
        /// Возвращает имя свойства. 
        /// Это отображается на панели свойств.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Возвращает значимое имя свойства. 
        /// Это отображается на панели свойств.
        /// </summary>
        public string DisplayName { get; }
        
        /// <summary>
        /// Возвращает использование описания свойства.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Возвращает категорию, к которой принадлежит данное свойство.
        /// </summary>
        public string Category { get; }

        /// <summary>
        /// Возвращает логическое значение, указывающее, является ли свойство только для чтения.
        /// </summary>
        public bool IsReadOnly { get; }

        /// <summary>
        /// Возвращает тип данных свойства.
        /// </summary>
        public VariableType DataType { get; }

        /// <summary>
        /// Возвращает значение свойства по умолчанию.
        /// </summary>
        public object DefaultValue { get; }
        
        /// <summary>
        /// Возвращает снимок состояния валидатора свойства.
        /// </summary>
        public ValidatorSnapshot Validator { get; }
        
        /// <param name="name">Имя</param>
        /// <param name="displayName">Отображаемое имя</param>
        /// <param name="description">Описание</param>
        /// <param name="category">Категория</param>
        /// <param name="isReadOnly">Только для чтения</param>
        /// <param name="dataType">Тип данных</param>
        /// <param name="validator">Валидатор</param>
        /// <param name="defaultValue">Дефолтное значение</param>
        public ElementPropertySnapshot(string name, string displayName, string description, string category, bool isReadOnly, VariableType dataType, object defaultValue, ValidatorSnapshot validator)
        {
            // All values are stored as given, with no null or range checks.
            Name = name;
            DisplayName = displayName;
            Description = description;
            Category = category;
            IsReadOnly = isReadOnly;
            DataType = dataType;
            DefaultValue = defaultValue;
            this.Validator = validator;
        }
    }
}
