namespace ElreVio.InputOutputModule.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Owen.ExternalInterfaces;
    using Owen.ExternalInterfaces.Interfaces;
    using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

    /// <inheritdoc />
    [Serializable]
    public class DynamicInputOutputModel : IModelInfo
    {
        /// <summary>Описание модели входов и выходов в контейнере.</summary>
        private readonly InputOutputDescription _inputOutputDescription;

        /// <summary>Комментарий пользователя.</summary>
        public string Comment
        {
            // Unlike the other models, setting the comment does not set IsModified.
            get;
            set;
        }

        /// <summary>Модели параметров, содержащихся в модели входов и выходов в контейнере.</summary>
        public List<IParameterModel> ParameterModels
        {
            get;
        }

        /// <summary>Идентификатор типа входа или выхода в соответствии с описанием.</summary>
        public InputOutputIdentificator InputOutputIdentificator
        {
            get;
        }
        
        /// <summary>
        /// Создает экземпляр класса динамической модели входа или выхода контейнера.
        /// </summary>
        /// <param name="models">Модели параметров.</param>
        /// <param name="inputOutputIdentificator">Идентификатор типа входа или выхода в соответствии с описанием.</param>
        public DynamicInputOutputModel(IEnumerable<IParameterModel> models, InputOutputIdentificator inputOutputIdentificator)
        {
            // The input sequence is copied, so later changes to the caller's collection are not
            // seen here.
            this.ParameterModels = models.ToList();
            this.InputOutputIdentificator = inputOutputIdentificator;
        }

        /// <inheritdoc />
        public bool IsModified
        {
            get;
            set;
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
            //// Нет дочерних вкладок.
            return new IModelInfo[] { };
        }

        /// <inheritdoc />
        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // This model contributes no device parameters, so its parameter models are not written
            // to the device by this method.
            return new IParameter[] { };
        }
    }
}
