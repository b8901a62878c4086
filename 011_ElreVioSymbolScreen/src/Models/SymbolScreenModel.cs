using System;
using System.Collections.Generic;
using System.Globalization;
using ElreVio.SymbolScreen.Converters;
using ElreVio.SymbolScreen.Enums;
using ElreVio.SymbolScreen.Properties;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.SymbolScreen.Models
{
    /// <summary>
    /// Model class for Symbol screen.
    /// </summary>
    [Serializable]
    public sealed class SymbolScreenModel : IModelInfo
    {
        /// <summary>
        /// The converters find properties by these names through reflection, so nameof keeps them
        /// in step with a rename.
        /// </summary>
        private const string PropertyBacklightName = nameof (BackLight);
        private const string PropertyBrightnessName = nameof (Brightness);
        private const string PropertyContrastName = nameof (Contrast);

        /// <summary>
        /// Defaults for a new model: 30-second backlight, 70% brightness, 50% contrast.
        /// </summary>
        private BackLight _backLight = BackLight.Active30Sec;
        private int _brightness = 70;
        private int _contrast = 50;
        /// <summary>
        /// The snapshot constructor does not set this, so a model rebuilt from a snapshot starts
        /// unmodified.
        /// </summary>
        private bool _isModified;
        private readonly INodeContainerFactory _nodeContainerFactory;

        /// <summary>
        /// The converters hold the parameter objects and are rebuilt on each GetDeviceParameters
        /// call. They are not serialized and stay null after deserialization until that call is
        /// enumerated again.
        /// </summary>
        [NonSerialized]
        private List<ParameterValueBaseConverter> _parameterValueConverters;
        /// <summary>
        /// Gets and sets the backlight status.
        /// </summary>
        public BackLight BackLight
        {
            get { return _backLight; }
            set
            {
                // Only a real change sets the flag, and nothing here clears it. Writing the same
                // value again, as the view does during UpdateView, leaves it as it is.
                if (_backLight != value)
                {
                    _isModified = true;
                }
                _backLight = value;
            }
        }

        /// <summary>
        /// Gets and sets the brightness status.
        /// </summary>
        public int Brightness
        {
            get { return _brightness; }
            set
            {
                if (_brightness != value)
                {
                    _isModified = true;
                }
                _brightness = value;
            }
        }

        /// <summary>
        /// Gets and sets the contrast status.
        /// </summary>
        public int Contrast
        {
            get { return _contrast; }
            set
            {
                if (_contrast != value)
                {
                    _isModified = true;
                }
                _contrast = value;
            }
        }

        /// <summary>
        /// Gets and sets whether the model has been modified.
        /// </summary>
        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                _isModified = value;
            }
        }

        /// <summary>
        /// Gets reference to the parent.
        /// </summary>
        public IModelInfo ParentModelInfo
        {
            // This is a top-level model with no parent.
            get { return null; }
        }

        internal IEnumerable<ParameterValueBaseConverter> ParameterValueConverters
        {
            get { return _parameterValueConverters; }
        }

        /// <summary>
        /// Constructor for the module.
        /// </summary>
        /// <param name="nodeContainerFactory">A node container factory for the module.</param>
        public SymbolScreenModel(INodeContainerFactory nodeContainerFactory)
        {
            _nodeContainerFactory = nodeContainerFactory;
        }

        /// <summary>
        /// Overload constructor: Create the Symbol screen instance by a snapshot.
        /// </summary>
        /// <param name="snapshot">A Symbol screen snapshot containing the status.</param>
        /// <param name="nodeContainerFactory">NodeContainerFactory containing an optional presenter</param>
        public SymbolScreenModel(SymbolScreenSnapshot snapshot, INodeContainerFactory nodeContainerFactory)
        {
            // A null factory is rejected before any field is read from the snapshot.
            _nodeContainerFactory = nodeContainerFactory ?? throw new ArgumentNullException(nameof(nodeContainerFactory));
            // The snapshot values are taken without range checks.
            _backLight = snapshot.BackLight;
            _brightness = snapshot.Brightness;
            _contrast = snapshot.Contrast;
        }

        /// <summary>
        /// Creates a snapshot of this instance.
        /// </summary>
        /// <returns>SymbolScreenSnapshot containing the current status.</returns>
        public SymbolScreenSnapshot CreateSnapshot()
        {
            // The snapshot carries only the three values, not IsModified or the converters.
            return new SymbolScreenSnapshot(_backLight, _brightness, _contrast);
        }

        /// <summary>
        /// Creates a presenter for the model.
        /// </summary>
        /// <param name="host">Reference to the module host.</param>
        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            return _nodeContainerFactory.CreateNodeContainer(this, host);
        }

        /// <summary>
        /// Gets a list containing the child models.
        /// </summary>
        public IList<IModelInfo> GetModelChildren()
        {
            return new List<IModelInfo>();
        }

        /// <summary>
        /// Gets an enumerable containing the device parameters for this model.
        /// </summary>
        /// <param name="parameterFactory">A parameter factory.</param>
        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // This is an iterator, so none of the body runs until the caller enumerates. Each full
            // enumeration clears and refills the converter list.
            if (_parameterValueConverters == null)
            {
                _parameterValueConverters = new List<ParameterValueBaseConverter>();
            }
            else
            {
                _parameterValueConverters.Clear();
            }
            var parameter = parameterFactory.Create("LCd.t", typeof(byte), -1, Properties.Resources.Backlight, false);
            // The enum is written as its number, for example Active1Min becomes "3" and AlwaysOn
            // becomes "5".
            parameter.Value = ((byte)_backLight).ToString(CultureInfo.InvariantCulture);
            // The converter is added before the yield, so it already exists when the caller
            // receives the parameter.
            _parameterValueConverters.Add(new EnumValueConverter(parameter, this, PropertyBacklightName));
            yield return parameter;
            parameter = parameterFactory.Create("LCd.L", typeof(byte), -1, Properties.Resources.Brightness, false);
            // The byte cast wraps values above 255, so 300 would become "44". The track bars keep
            // values within 0 to 100.
            parameter.Value = ((byte)_brightness).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(new ByteValueConverter(parameter, this, PropertyBrightnessName));
            yield return parameter;
            parameter = parameterFactory.Create("LCd.C", typeof(byte), -1, Properties.Resources.Contrast, false);
            parameter.Value = ((byte)_contrast).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(new ByteValueConverter(parameter, this, PropertyContrastName));
            yield return parameter;
        }
    }

    /// <summary>
    /// Represents a snapshot of the backlight, contrast and brightness.
    /// </summary>
    public sealed class SymbolScreenSnapshot
    {
        /// <summary>
        /// Backlight value.
        /// </summary>
        public BackLight BackLight { get; }

        /// <summary>
        /// Brightness value.
        /// </summary>
        public int Brightness { get; }

        /// <summary>
        /// Contrast value.
        /// </summary>
        public int Contrast { get; }

        /// <summary>
        /// Constructor for the SymbolScreenSnapshot.
        /// </summary>
        /// <param name="backLight">Backlight value.</param>
        /// <param name="brightness">Brightness value.</param>
        /// <param name="contrast">Contrast value.</param>
        public SymbolScreenSnapshot(BackLight backLight, int brightness, int contrast)
        {
            BackLight = backLight;
            Brightness =brightness;
            Contrast = contrast;
        }

    }
}
