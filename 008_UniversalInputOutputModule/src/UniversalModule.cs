/*
 * Entry point exported through MEF as an input/output module. It builds a parameter model from two
 * XML description files named by a device description, and wraps models in a table view or a
 * property-grid object. It also rebuilds models from JSON. Parsed XML lists are cached per full
 * path, and one set of JSON options with an inferred-type converter is shared with every
 * properties object it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using Nevron.UI.WinForm;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using System.Xml.Serialization;
using UniversalInputOutputModule.Models;
using UniversalInputOutputModule.Serialization;
using UniversalInputOutputModule.Views;
using UniversalInputOutputModule.ViewModels;

namespace UniversalInputOutputModule
{
    /// <summary>
    /// Класс модуля
    /// </summary>
    [Export(typeof(IInputOutputModule))]
    [ExportMetadata("ModuleName", "TableViewModule")]
    [ExportMetadata("Company", "ElreVio-Kharkiv")]
    [ExportMetadata("Company_old", "Owen-Moscow")]
    public sealed class UniversalModule : IInputOutputModule, IModule, IInOutModelFactory,
        IModelDeserializable<IModelInfo>
    {
        /// <summary>
        /// Host used for views and error messages; it is cast to IShowingMessage wherever a message
        /// is shown.
        /// </summary>
        private readonly IModuleHost _host;

        /// <summary>
        /// These two caches hold parsed XML lists keyed by full file path, so a file that loads
        /// successfully is read only once per module instance.
        /// </summary>
        private readonly Dictionary<string, List<ParameterTypeDescription>> _parameterTypes;
        private readonly Dictionary<string, List<ParameterDescription>> _parameterDescriptions;
        /// <summary>
        /// Holds ObjectToInferredTypesConverter. The same instance serves Deserialize and is passed
        /// to each properties object.
        /// </summary>
        private readonly JsonSerializerOptions _serializerOptions;

        /// <summary>
        /// Leaves the host, caches and options null, while the members below that use them rely on
        /// the importing constructor.
        /// </summary>
        public UniversalModule()
        {
        }

        /// <summary>
        /// Конструктор вызывается системой при создании нового экземпляра модуля
        /// </summary>
        /// <param name="host">Класс представления модуля</param>
        [ImportingConstructor]
        public UniversalModule([Import(typeof(IModuleHost))]
            IModuleHost host)
        {
            _host = host;
            _parameterDescriptions = new Dictionary<string, List<ParameterDescription>>();
            _parameterTypes = new Dictionary<string, List<ParameterTypeDescription>>();
            _serializerOptions = new JsonSerializerOptions
            {
                Converters = { new ObjectToInferredTypesConverter() }
            };
        }

        #region IModule

        /// <summary>
        /// Этот метод вызывается явным образом после того как библиотека модуля получена и готова к использованию.
        /// </summary>
        /// <param name="host">Класс представления модуля</param>
        public void
            Initialize(IModuleHost host)
        {
        }

        /// <summary>
        /// The host finds this module by its ModuleName metadata, not by a type name or icon.
        /// </summary>
        public string GetTypeName() => throw new NotSupportedException();

        public Image GetIcon() => throw new NotSupportedException();

        #endregion

        #region IInOutModelFactory

        /// <summary>
        /// Метод модуля, который создает конейнер узла модели.
        /// На вход принимает экземпляр модели, описанной в методе CreateModel().
        /// </summary>
        /// <param name="model">Модель для создания контейнера.</param>
        public INodeContainer
            CreateNodeContainer(IModelInfo model)
        {
            // The host must implement IShowingMessage and the model must be an InputOutputModel,
            // otherwise the casts throw.
            return new TableView(new TableViewModel((InputOutputModel) model, (IShowingMessage) _host));
        }

        #endregion

        #region IDynamicElementFactory

        /// <summary>
        /// Метод модуля, который создает обёртку параметра
        /// </summary>
        public IDynamicElementProperties
            CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model)
        {
            // Each call creates a new wrapper around the given model that shares this module's
            // serializer options.
            return new UniversalModuleProperties(model, _serializerOptions);
        }

        public string GroupName => string.Empty;

        #endregion

        #region Model

        /// Загрузить описания параметров из файла
        private IEnumerable<ParameterDescription> LoadParameters(string fileName)
        {
            // A cache hit returns the same list instance. The list is stored only after a
            // successful read, so a failed load is retried on the next call.
            if (_parameterDescriptions.TryGetValue(fileName, out var parameters))
            {
                return parameters;
            }

            var serializer = new XmlSerializer(typeof(List<ParameterDescription>));
            Stream file = null;
            try
            {
                file = File.OpenRead(fileName);
                parameters = (List<ParameterDescription>) serializer.Deserialize(file);
                _parameterDescriptions[fileName] = parameters;
                return parameters;
            }
            catch (ArgumentException e)
            {
                ((IShowingMessage) _host).ShowMessage(e.GetBaseException().Message, MessageBoxButtons.OK,
                    NSystemImages.Exclamation, null, null);
            }
            catch (IOException e)
            {
                ((IShowingMessage) _host).ShowMessage(e.GetBaseException().Message, MessageBoxButtons.OK,
                    NSystemImages.Exclamation, null, null);
            }
            finally
            {
                // Runs on success, on error and on return alike, closing the file if it was
                // opened.
                file?.Close();
            }

            // After an ArgumentException, such as a malformed path, or an IOException, such as a
            // missing file, the user sees the innermost message. CreateModel then proceeds with an
            // empty list.
            return new ParameterDescription[0];
        }

        /// Загрузить описания типов параметров из файла
        private IEnumerable<ParameterTypeDescription> LoadParameterTypes(string fileName)
        {
            // Same caching and error handling as LoadParameters, applied to the type descriptions.
            if (_parameterTypes.TryGetValue(fileName, out var types))
            {
                return types;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(List<ParameterTypeDescription>));
            Stream file = null;
            try
            {
                file = File.OpenRead(fileName);
                types = (List<ParameterTypeDescription>) serializer.Deserialize(file);
                _parameterTypes[fileName] = types;
                return types;
            }
            catch (ArgumentException e)
            {
                ((IShowingMessage) _host).ShowMessage(e.GetBaseException().Message, MessageBoxButtons.OK,
                    NSystemImages.Exclamation, null, null);
            }
            catch (IOException e)
            {
                ((IShowingMessage) _host).ShowMessage(e.GetBaseException().Message, MessageBoxButtons.OK,
                    NSystemImages.Exclamation, null, null);
            }
            finally
            {
                file?.Close();
            }

            return new ParameterTypeDescription[0];
        }

        /// <summary>
        /// Метод модуля, который создает модель устройства.
        /// На вход принимает описание устройства.
        /// </summary> 
        /// <param name="inOutDescription">Описание модели.</param>
        public IModelInfo
            CreateModel(IInputOutputDescription inOutDescription)
        {
            // Description file names are resolved against the application's base directory. For
            // example, "Config\\params.xml" becomes the base path followed by that name, while
            // Path.Combine uses a rooted path as given.
            var binPath = AppDomain.CurrentDomain.BaseDirectory;
            return new InputOutputModel(
                LoadParameters(Path.Combine(binPath, inOutDescription.ParametersFileSource)),
                LoadParameterTypes(Path.Combine(binPath, inOutDescription.ParameterTypesFileSource)),
                inOutDescription.ParameterId);
        }

        public IModelInfo
            Deserialize(string data)
        {
            // JSON "null" deserializes to null and is turned into a JsonException; malformed JSON
            // throws from the serializer itself.
            var store = JsonSerializer.Deserialize<InputOutputStoreModel>(data, _serializerOptions) ??
                        throw new JsonException();
            // The store is turned into a model snapshot, from which a fresh InputOutputModel is
            // built.
            return new InputOutputModel(store.CreateModelSnapshot());
        }

        #endregion
    }
}
