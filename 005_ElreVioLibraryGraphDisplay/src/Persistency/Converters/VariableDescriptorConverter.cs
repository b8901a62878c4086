/*
 * Maps variables between their model and persistence forms. Saving copies a variable's id, name,
 * type text and concrete class name into a PersistenceVariable. Loading uses only the stored id to
 * get the live variable from the host manager, so the name and type strings written on save are
 * not read back here.
 */
using ElreVio.GraphicInterfaces;
using System;

namespace ElreVio.LibraryGraphDisplay.Persistency.Converters
{
    using LibraryGraphDisplay.ExternalVariables;
    using System;

    /// <summary>
    /// Handles an <see cref="IVariable"/> type or a <see cref="PersistenceVariable"/> type.
    /// </summary>
    internal class VariableDescriptorConverter : IPersistenceTypeConverter
    {
        private readonly IHostVariableManager _host;

        public VariableDescriptorConverter(IHostVariableManager host)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public bool CanConvert(object modelObject)
        {
            return modelObject is IVariable;
        }

        public bool CanConvertBack(object persistanceObject)
        {
            return persistanceObject is PersistenceVariable;
        }

        public object ConvertToModelType(object persistanceObject, ScreenNamesMapper fullNameToScreen)
        {
            var typedPersistenceObj = persistanceObject as PersistenceVariable ?? throw new ArgumentException(nameof(persistanceObject));
            // An empty Guid marks a variable with no identity. It loads as the shared
            // EmptyVariable.Instance, and the host is not consulted.
            if (typedPersistenceObj.Id != Guid.Empty)
            {
                return _host.GetVariable(typedPersistenceObj.Id);
            }

            return EmptyVariable.Instance;
        }

        public object ConvertToPersistanceType(object modelObject)
        {
            var typedModel = modelObject as IVariable ?? throw new ArgumentException(nameof(modelObject));
            return new PersistenceVariable(
                typedModel.Id,
                typedModel.Name,
                typedModel.Type.ToString(),
                typedModel.GetType().ToString());
        }
    }
}
