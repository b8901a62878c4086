/*
 * Serializable description of one element property; Create turns its settings into a
 * BasePropertyElement. Create resolves the property type by name and constructs it with the name
 * and VariableType. It then copies the category, description and display name, chains any
 * validators and sets the default value last.
 */
using System;
using System.Collections.Generic;
using ElreVio.Visualization.Elements;
using ElreVio.Visualization.Properties;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Factories
{
    [Serializable]
    public sealed class PropertyElementFactory
    {
        /// <summary>
        /// Property name passed to the constructor of the created property.
        /// </summary>
        private string _name;
        /// <summary>Тип свойства</summary>
        private string _typeName;
        /// <summary>Дефолтное значение</summary>
        private string _defaultValue;
        /// <summary>Отображаемое имя</summary>
        private string _displayName;
        /// <summary>Описание свойства</summary>
        private string _description;
        /// <summary>Категория</summary>
        private string _category;
        /// <summary>Только чтение</summary>
        private bool _isReadOnly;
        /// <summary>Тип свойства</summary>
        private VariableType _typeProperty;
        /// <summary>Валидатор</summary>
        private List<string> _validatorTypes;

        /// <summary>
        /// Validator type names, resolved with Type.GetType and built by Create in list order; the
        /// list must not be null when Create runs.
        /// </summary>
        public List<string> ValidatorTypes
        {
            get { return _validatorTypes; }
            set { _validatorTypes = value; }
        }

        public VariableType TypeProperty
        {
            get { return _typeProperty; }
            set { _typeProperty = value; }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        internal BasePropertyElement Create()
        {
            var type = Type.GetType(_typeName, true);
            if (type == null)
            {
                throw new NotSupportedException(string.Format(Resources.TypeNotSupported, _typeName));
            }
            // The resolved type needs a constructor that takes the name and VariableType, or
            // CreateInstance throws MissingMethodException.
            var newProperty = (BasePropertyElement)Activator.CreateInstance(type, _name, _typeProperty);
            newProperty.Category = _category;
            newProperty.Description = _description;
            newProperty.DisplayName = _displayName;
            
            // When the list is empty, no validator is set at all.
            if (_validatorTypes.Count > 0)
            {
                BasePropertyValidator element = null;
                // Each validator is constructed with the previously built one, so the list forms a
                // chain. For names A then B, A gets null, B gets A, and the last one, B, becomes
                // the property's validator.
                foreach (var validatorType in _validatorTypes)
                {
                    // An unknown validator name yields null here and is reported as
                    // NotSupportedException.
                    var vType = Type.GetType(validatorType);
                    if (vType == null)
                    {
                        throw new NotSupportedException(string.Format(Resources.TypeNotSupported, validatorType));
                    }
                    element = (BasePropertyValidator)Activator.CreateInstance(vType, element);
                }
                newProperty.SetValidator(element);
            }
            
            
            newProperty.DefaultValue = _defaultValue;

            return newProperty;
        }
    }
}
