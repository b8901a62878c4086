/*
 * Wraps a Nevron drawing document together with a name and a description, and moves it between
 * three forms: a live document, a LoopSnapshot, and binary serialization data. Both constructors
 * turn off the document's routing and bridge managers and stop its history service before the loop
 * is used. FromSnapshot builds screenshot shapes from the snapshot and inserts them with their
 * transition connectors in one batch. It then reattaches each connector to the screens it joins.
 * GetObjectData and the private constructor exchange the document as a byte array under the key
 * "Document", through VisualizationTree.BaseSerializationService.
 */
using ElreVio.Visualization.Elements.Transitions;
using ElreVio.Visualization.Factories;
using Nevron.Diagram;
using Nevron.Dom;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Permissions;

namespace ElreVio.Visualization.Entities;

[Serializable]
public sealed class Loop : ISerializable
{
    private string _name;
    private string _description;
    /// <summary>
    /// Set once in a constructor and never replaced, so every caller of Document sees the same
    /// instance.
    /// </summary>
    private readonly NDrawingDocument _document;

    public NDrawingDocument Document => _document; 

    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public string Description
    {
        get => _description;
        set => _description = value;
    }

    /// <summary>
    /// The document is used exactly as passed in, so whatever the caller set up beforehand
    /// (identifier, bounds mode, background) is kept.
    /// </summary>
    public Loop(NDrawingDocument document)
    {
        _document = document;
        OptimizeDocument(document);
        document.HistoryService.Stop();
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    private Loop(SerializationInfo info, StreamingContext context)
    {
        var name = info.GetString(nameof(Name));
        _name = string.IsNullOrWhiteSpace(name) ?
            ElreVio.Visualization.Properties.Resources.NoName : name;
        _description = info.GetString(nameof(Description));
        using (var memoryStream = new MemoryStream((byte[])info.GetValue("Document", typeof(byte[]))))
        {
            _document = VisualizationTree.BaseSerializationService.DeserializeDocument(memoryStream);
            OptimizeDocument(_document);
            _document.HistoryService.Stop();
        }
    }

    /// <summary>
    /// Unlike the deserialization path, the name is kept as given, even when blank; the new
    /// document's bounds follow the active layer and its background frame is hidden.
    /// </summary>
    internal static Loop WithDocumentAsDefault(string name, string description = null)
    {
        var loop = new Loop(
            new NDrawingDocument()
            {
                AutoBoundsMode = AutoBoundsMode.ActiveLayer,
                BackgroundStyle = { FrameStyle = {Visible = false}}         
            });
        loop.Name = name;
        loop.Description = description;

        return loop;
    }

    /// <summary>
    /// Создает экземпляр класса <see cref="Loop"/> по указанному снимку.
    /// </summary>
    /// <param name="snapshot">Снимок контура.</param>
    /// <param name="visualizationFacade">Ссылка на фасад.</param>
    internal static Loop FromSnapshot(LoopSnapshot snapshot, IVisualizationFacade visualizationFacade)
    {
        // Reusing the snapshot's document identifier lets a later CreateSnapshot report the same
        // DocumentUId.
        var document = new NDrawingDocument()
        {
            UniqueId = snapshot.DocumentUId,
            AutoBoundsMode = AutoBoundsMode.ActiveLayer,
            BackgroundStyle = { FrameStyle = { Visible = false } }
        };
        var loop = new Loop(document)
        {
            _name = snapshot.Name,
            _description = snapshot.Description,
        };
        var screensList = snapshot.Screens.Select(
            item => ScreenshotShape.FromSnapshot(item, visualizationFacade)).
                ToList();
        // Only transitions held by a ScreenShapeProperty and having a connector are kept; the
        // others are dropped without error.
        var transitionsList = screensList.Select(item => item.ScreenProperty).OfType<ScreenShapeProperty>().
            SelectMany(item => item.Transitions).
            Where(item => item.Connector is not null).ToList();
        // Screens come first and connectors after them, so a single batch inserts every node.
        var shapes = screensList.Cast<INNode>().Concat(transitionsList.Select(item => item.Connector)).
            ToNNodeList();
        // With an empty snapshot nothing is inserted and no lookups run, so the result is a loop
        // with an empty document.
        if (shapes.Count > 0)
        {
            var batchInsert = new Nevron.Diagram.Batches.NBatchInsert(loop.Document, shapes);
            if (!batchInsert.Append(loop.Document.ActiveLayer, false).Succeeded)
            {
                throw new System.InvalidOperationException();
            }

            // ToDictionary throws ArgumentException if two screens, or two transition snapshots on
            // the next statement, share a UniqueId.
            var dicShapes = screensList.ToDictionary(item => item.UniqueId);
            var dicSnapList = snapshot.Screens.
                Select(item => item.PropertySnapshot.ListTransitionsSnapshot).
                SelectMany(item => item.TransitionSnapshots).
                ToDictionary(item => item.UniqueId);
            // Only the Down and Up directions have builders, so any other direction makes the
            // indexer at the ConnectShapes call throw KeyNotFoundException.
            var connectorBuilders = new Dictionary<TransitionDirection, ConnectorBaseBuilder>()
            {
                { TransitionDirection.Down, new ConnectorToDownBuilder(document) },
                { TransitionDirection.Up, new ConnectorToUpBuilder(document) }
            };
            foreach (var item in transitionsList)
            {
                // Every kept transition must have a snapshot with its own UniqueId; that snapshot
                // holds the identifiers of the screens the connector joins.
                if (!dicSnapList.TryGetValue(item.UniqueId, out var transitionSnapshot))
                {
                    throw new System.InvalidOperationException();
                }
                var connectorSnapshot = transitionSnapshot.ConnectorSnapshot;
                // The connector node must be an NGroup that contains an NStep3Connector; the first
                // such connector found is the one that gets wired.
                var connector = (item.Connector as NGroup)?.Shapes.Nodes.OfType<NStep3Connector>().FirstOrDefault();
                
                if (connector is null)
                {
                    throw new System.InvalidOperationException();
                }
                // FromShapeUId and ToShapeUId must both name screens from this snapshot, otherwise
                // the dictionary lookup throws KeyNotFoundException.
                connectorBuilders[item.Direction].
                    ConnectShapes(connector, dicShapes[connectorSnapshot.FromShapeUId], dicShapes[connectorSnapshot.ToShapeUId]);

            }

        }

        return loop;
    }

    /// <summary>
    /// Only ScreenshotShape nodes of the active layer are captured. Connectors are not listed on
    /// their own: their data travels inside each screen's snapshot, which is where FromSnapshot
    /// reads it back.
    /// </summary>
    public LoopSnapshot CreateSnapshot() =>
        new(_name, _description, _document.UniqueId,
            _document.ActiveLayer.Nodes.OfType<ScreenshotShape>().
            Select(item => item.CreateSnapshot()));
    

    /// <summary>
    /// Turns off automatic connector routing and line bridging for the document.
    /// </summary>
    private static void OptimizeDocument(NDrawingDocument drawingDocument)
    {
        drawingDocument.RoutingManager.Enabled = false;
        drawingDocument.BridgeManager.Enabled = false;
    }

    /// <summary>
    /// Writes Name and Description as strings, which may be null, and the whole document as bytes
    /// under "Document", matching what the private constructor reads.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public void GetObjectData(SerializationInfo info,
    	StreamingContext context)
    {
        info.AddValue(nameof(Name), _name);
        info.AddValue(nameof(Description), _description);
        using (var memoryStream = new MemoryStream())
        {
            VisualizationTree.BaseSerializationService.SerializeDocument(_document, memoryStream);
            info.AddValue("Document", memoryStream.ToArray());
        }
    }
}
