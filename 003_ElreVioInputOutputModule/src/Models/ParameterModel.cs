/*
 * Holds the value of one container input or output parameter and reads its name, id and descriptor
 * through the parameter description. The value starts from the description's default.
 */
namespace ElreVio.InputOutputModule.Models
{
    using System;

    using Owen.ExternalInterfaces;
    using Owen.ExternalInterfaces.Interfaces;

    /// <inheritdoc />
    [Serializable]
    public class ParameterModel : IParameterModel
    {
        /// <summary>Описатель параметра.</summary>
        private readonly IContainerInputOutputParameterDescription _parameterDescription;

        /// <summary>Значение параметра.</summary>
        private object _value;
        
        /// <inheritdoc />
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <inheritdoc />
        public string Name => this._parameterDescription.Name;

        /// <inheritdoc />
        public object ParameterValue
        {
            // Assigning a value only stores it; no ValueChanged event is raised by this class.
            get => this._value;
            set => this._value = value;
        }

        /// <inheritdoc />
        public int ParameterId => this._parameterDescription.UniqueId;

        /// <inheritdoc />
        public IContainerInputOutputParameterDescription ParameterDescriptor => this._parameterDescription;
        
        /// <summary>
        /// Создает экземпляр класса модели параметра.
        /// </summary>
        /// <param name="description">Описатель параметра.</param>
        public ParameterModel(IContainerInputOutputParameterDescription description)
        {
            this._parameterDescription = description;
            // The description must be set before its DefaultValue is read, so these two lines
            // cannot swap.
            this._value = this._parameterDescription.DefaultValue;
        }
    }
}
