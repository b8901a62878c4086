/*
 * Builder for downward transitions: it wraps one NStep3Connector named DownConnectorName in a
 * locked group, plugs it from the source's "bottomright" port to the target's "topright" port, and
 * lists the layer's down connectors for offset correction.
 */
using System.Collections.Generic;
using System.Linq;
using Nevron.Diagram;
using Nevron.Filters;

namespace ElreVio.Visualization.Factories
{
    internal sealed class ConnectorToDownBuilder : ConnectorBaseBuilder
    {
        public ConnectorToDownBuilder(NDrawingDocument document) : base(document, 34f)
        {
        }

        protected override NShape CreateConnector()
        {
            var connectionsDown = new NGroup {InteractionStyle = new NInteractionStyle(0)};
            connectionsDown.Protection = new NAbilities((AbilitiesMask) 0xFFFFFF);
            connectionsDown.Shapes.AddChild(new NStep3Connector(false, 50f, _offset, false)
            {
                Name = DownConnectorName,
                StyleSheetName = NDR.NameConnectorsStyleSheet,
                InteractionStyle = new NInteractionStyle(0),
                Protection = new NAbilities((AbilitiesMask) 0xFFFFFF)
            });

            return connectionsDown;
        }

        public override void ConnectShapes(NStepConnector connector, NShape from, NShape to)
        {
            connector.StartPlug.Connect(from.Ports.GetChildByName("bottomright"));
            connector.EndPlug.Connect(to.Ports.GetChildByName("topright"));
        }

        /// <summary>
        /// Only direct group children of the active layer are scanned, and a group counts only if
        /// it holds a child named DownConnectorName. Connectors renamed to UpConnectorName by
        /// OptimizeConnect therefore drop out.
        /// </summary>
        protected override IEnumerable<NStepConnector> GetConnectorsFromDocument()
        {
            foreach (NGroup group in _document.ActiveLayer.Children(new NInstanceOfTypeFilter(typeof(NGroup))))
            {
                var connector = group.Shapes.GetChildByName(DownConnectorName);
                if (connector != null)
                    yield return (NStepConnector) connector;
            }
        }
    }
}
