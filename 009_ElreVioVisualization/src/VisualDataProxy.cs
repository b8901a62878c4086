using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ElreVio.Visualization.Factories;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>
    /// The device's visualization data as the host gives it: the events of the device's buttons and the
    /// catalogue of screen elements (each element's type and properties, read from its XML form).
    /// </summary>
    [Serializable]
    public sealed class VisualDataProxy
    {
        private readonly VisualizationSourceData _sourceData;
        private readonly DeviceDescription _deviceDescription;

        [NonSerialized]
        private List<VisualElementFactory> _elementFactories;

        public VisualDataProxy(object sourceData, DeviceDescription deviceDescription)
        {
            _sourceData = sourceData as VisualizationSourceData ?? new VisualizationSourceData();
            _deviceDescription = deviceDescription;
        }

        public IEnumerable<ButtonEvent> GetButtonEvents() => _sourceData.ButtonEvents;

        /// <summary>The factories of the elements the display offers, in the catalogue's order.</summary>
        public IList<VisualElementFactory> GetElementFactories()
        {
            if (_elementFactories == null)
            {
                _elementFactories = string.IsNullOrEmpty(_sourceData.ElementsDescription)
                    ? new List<VisualElementFactory>()
                    : (List<VisualElementFactory>)new XmlSerializer(typeof(List<VisualElementFactory>)).Deserialize(new StringReader(_sourceData.ElementsDescription));
            }
            return _elementFactories;
        }
    }
}
