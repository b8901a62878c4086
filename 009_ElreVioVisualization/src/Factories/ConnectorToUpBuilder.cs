/*
 * Builds and finds upward ConnectorTo connectors on a drawing document and passes -34 to the
 * ConnectorBaseBuilder constructor. CreateConnector wraps an NStep3Connector in a locked,
 * non-interactive NGroup. ConnectShapes plugs the connector from the source shape's "topleft" port
 * to the target shape's "bottomleft" port. GetConnectorsFromDocument finds existing connectors by
 * their UpConnectorName child name.
 */
using Nevron.Diagram;
using System.Collections.Generic;
using System.Linq;
using Nevron.Diagram.WinForm;
using Nevron.Filters;

namespace ElreVio.Visualization.Factories
{
    /// <summary>
    /// Соединитель ConnectorTo, направленный вверх
    /// </summary>
    internal sealed class ConnectorToUpBuilder(NDrawingDocument document) : ConnectorBaseBuilder(document, -34)
    {
        protected override NShape CreateConnector()
        {
            var newGroup = new NGroup
            {
                InteractionStyle = new NInteractionStyle(InteractionStyleMask.None),
                Protection = new NAbilities(AbilitiesMask.All)
            };

            var connector = new NStep3Connector(false, 50, _offset, false)
            {
                Name = UpConnectorName,
                StyleSheetName = NDR.NameConnectorsStyleSheet,
                InteractionStyle = new NInteractionStyle(InteractionStyleMask.None),
                Protection = new NAbilities(AbilitiesMask.All)
            }; 

            newGroup.Shapes.AddChild(connector);

            return newGroup;
        }

        public override void ConnectShapes(NStepConnector connector, NShape from, NShape to)
        {
            connector.StartPlug.Connect((NPort)from.Ports.GetChildByName("topleft"));
            connector.EndPlug.Connect((NPort)to.Ports.GetChildByName("bottomleft"));
        }

        protected override IEnumerable<NStepConnector> GetConnectorsFromDocument()
        {
            // Scans only the top-level NGroup children of the active layer, so connectors in other
            // layers or nested deeper are not found; the iterator is lazy and runs only when
            // enumerated.
            var nGroups = _document
                .ActiveLayer
                .Children(new NInstanceOfTypeFilter(typeof(NGroup)))
                .Cast<NGroup>();

            foreach (var group in nGroups)
            {
                var element = group.Shapes.GetChildByName(UpConnectorName);
                if (element != null)
                    yield return (NStepConnector)element;
            }
        }
    }
}
