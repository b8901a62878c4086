/*
 * Holds the properties of an analogue output, which has only a comment kept in this object: there
 * is no model, no device parameters are produced, and Serialize returns null.
 */
namespace ElreVio.InputOutputModule.ElementProperties
{
    using System;

    using Owen.ExternalInterfaces;
    using Owen.ExternalInterfaces.Interfaces;

    /// <summary>
    /// Свойства аналогового выхода ЩУ.
    /// </summary>
    [Serializable]
    internal sealed class AnaloqueOutputProperties : BaseElementProperties, IModelSerializable
    {
        /// <summary>
        /// Gets and sets comment
        /// </summary>
        public override string Comment { get; set; }

        /// <summary>
        /// Returning false keeps a property grid from showing the comment as changed from its
        /// default.
        /// </summary>
        private bool ShouldSerializeComment()
        {
            return false;
        }

        #region EntityBrowser.Interfaces.IElementProperties implementation

        /// <inheritdoc />
        public override IModelInfo Model => null;

        #endregion

        /// <summary>
        /// Создает экземпляр класса <see cref="AnaloqueOutputProperties"/>.
        /// </summary>
        public AnaloqueOutputProperties()
        {
        }

        /// <inheritdoc />
        public override System.Collections.Generic.IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // Because of yield break this method is an iterator that produces an empty sequence.
            yield break;
        }

        /// <inheritdoc />
        public string Serialize()
        {
            // Callers receive null rather than a JSON string for this element.
            return null;
        }
    }
}
