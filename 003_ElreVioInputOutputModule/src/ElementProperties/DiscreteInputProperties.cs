/*
 * Exposes a discrete input's settings to the property grid by reading and writing through a
 * DiscreteInputModel, which holds all the state, and serializes that model to JSON via
 * InputOutputTranslator.
 */
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Properties;
using ElreVio.InputOutputModule.Serialization;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Descriptions.DynamicElements;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json;

namespace ElreVio.InputOutputModule.ElementProperties
{
    [Serializable]
    internal sealed class DiscreteInputProperties : BaseElementProperties, IDiscreteInputProperties, IModelSerializable
    {
        #region Fields
        /// <summary>
        /// Holds every value shown here; the constructor taking a model sets it, the parameterless
        /// one leaves it null.
        /// </summary>
        private readonly DiscreteInputModel _modelInfo;
        #endregion

        #region Filter Properties

        /// <summary>
        /// Hidden from the grid, but Filter's DependentBrowsable attribute names it, so it decides
        /// whether Filter is shown.
        /// </summary>
        [Browsable(false)]
        public bool CanFilter { get => _modelInfo.IsFilter; set => _modelInfo.IsFilter = value; }

        /// <summary>
        /// Allowed range is 0 to 255, the same as DiscreteInputMinFilterValue and
        /// DiscreteInputMaxFilterValue in Constants.
        /// </summary>
        [MyCategory(nameof(Resources.String8))]
        [MyDisplayName(nameof(Resources.String28))]
        [MyDescription(nameof(Resources.String29))]
        [Int32Range(MinValue = 0, MaxValue = 255)]
        [TypeConverter(typeof(Int32ValueConverter))]
        [DependentBrowsable(NameProperty = "CanFilter", Value = true)]
        public int Filter { get => _modelInfo.Filter; set => _modelInfo.Filter = value; }

        /// <summary>
        /// Returning false means the grid never shows Filter as changed from a default.
        /// </summary>
        private bool ShouldSerializeFilter() => false;
        #endregion

        #region Comment Properties

        public override string Comment { get => _modelInfo.Comment; set => _modelInfo.Comment = value; }
        private bool ShouldSerializeComment() => false;
        #endregion


        #region Dynamic Element Properties

        public override IModelInfo Model => _modelInfo;

        public DiscreteInputProperties()
        {
        }

        public DiscreteInputProperties(DiscreteInputModel modelInfo)
        {
            _modelInfo = modelInfo;
        }

        #endregion

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            return _modelInfo.GetDeviceParameters(parameterFactory);
        }

        protected override void CopyToProperty(BaseElementProperties other)
        {
            if (!(other is DiscreteInputProperties tempCast))
            {
                throw new InvalidOperationException();
            }

            // Only Filter is copied here; Comment was already copied by the base CopyTo.
            tempCast.Filter = Filter;
        }

        public string Serialize()
        {
            return JsonSerializer.Serialize(InputOutputTranslator.To(_modelInfo));
        }
    }
}
