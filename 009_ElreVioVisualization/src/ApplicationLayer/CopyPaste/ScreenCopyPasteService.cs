/*
 * Copies screens or screen control elements to the clipboard together with the variables they
 * reference, and pastes them back into a tree group or a drawing document. Pasting first adds the
 * clipboard's variables to the project and builds a map from old variable ids to the project's
 * descriptors. Unresolved references are reported as domain events; the handlers collect them,
 * then the mapped value is written into the target field by reflection. Pasted screens are rebuilt
 * with fresh ids and initialized against the host, and their transitions are restored before they
 * join the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Domain.Events;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Presenters;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.Filters;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.History;
using Owen.ExternalInterfaces.Properties;
using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.ApplicationLayer.CopyPaste;

internal sealed class ScreenCopyPasteService : IScreenCopyPasteService
{
    private readonly IHostContract _host;
    private readonly IClipboardTool _clipboardTool;
    private readonly ScreenshotShapeFactory _screenshotShapeFactory;

    public ScreenCopyPasteService(IHostContract host, IClipboardTool clipboardTool, ScreenshotShapeFactory screenshotShapeFactory)
    {
        _host = host;
        _clipboardTool = clipboardTool;
        _screenshotShapeFactory = screenshotShapeFactory;
    }

    public void Copy(IEnumerable<ITreeNodeDescription> selectedScreens)
    {
        var screens = new List<ScreenCopyData>();
        // Only ScreenViewModel selections are copied; other nodes are skipped, and with none the
        // clipboard receives an empty list.
        foreach (var item in selectedScreens.OfType<ScreenViewModel>())
        {
            var screenDevice = item.ScreenDevice;
            var transitionsToScreen = item.GetTransitionsFromScreen().ToList();
            // Adds variables used as transition conditions; conditions whose value is not a
            // variable descriptor are dropped.
            var variablesFromTransitions = from tr in transitionsToScreen select tr.Condition.Value as IVariableDescriptor into v where v != null select v;
            // Distinct keeps a variable that both the screen and a transition use only once.
            var variables = item.GetVariableDescriptors().Concat(variablesFromTransitions).Distinct();

            screens.Add(new ScreenCopyData(screenDevice, transitionsToScreen, variables));
        }

        _clipboardTool.SetData(screens);
    }

    public void Copy(IEnumerable<ControlElement> controlElements)
    {
        var elements = controlElements.ToList();
        // Only property values that are variable descriptors are collected.
        var variables = elements.SelectMany(item => (from prop in item.GetElementProperties()
                                                     select prop.Value).OfType<IVariableDescriptor>())
                                .Distinct();

        _clipboardTool.SetData(new ScreenDrawingDataObject(elements, variables));
    }

    public async Task PasteTo(ITreeNodeDescription groupNode, IVisualizationTree visualizationTree)
    {
        // Only a LoopViewModel target is accepted; null or any other node makes the paste a silent
        // no-op.
        if (groupNode is not LoopViewModel group)
        {
            return;
        }

        // The concrete tree is needed for its ScreenDevices and AddScreens.
        if (visualizationTree is not Entities.VisualizationTree tree)
        {
            throw new ArgumentException(nameof(visualizationTree));
        }

        var screenDeviceEvents = new List<ScreenDeviceDiscoveredEvent>();
        var variableReferenceEvents = new List<VariableReferenceNotResolvedEvent>();

        // Handlers are registered before the clipboard is read, so events raised from here on land
        // in the two lists; the combined registration is disposed when the method returns.
        using var _ = DomainEvents.RegisterHandler<ScreenDeviceDiscoveredEvent>(screenDeviceEvents.Add).Union(DomainEvents.RegisterHandler<VariableReferenceNotResolvedEvent>(variableReferenceEvents.Add));
        var screensInfo = (await _clipboardTool.GetScreenData()).ToList();
        // All clipboard variables of all screens are mapped from old id to project descriptor
        // before any reference is resolved.
        AddVariablesToProject(screensInfo.SelectMany(item => item.Variables), out var oldVariableIdToNew);

        var exicting = tree.ScreenDevices.ToDictionary(item => item.UniqueId);
        // ToDictionary throws if two screens share an id; these are the clipboard devices with
        // their copied ids, taken before fresh ids are assigned.
        var pasting = screensInfo.Select(item => item.Device).ToDictionary(item => item.UniqueId);
        // Screen references resolve to a pasted screen first, then an existing one, else
        // ScreenDevice.Empty.
        HandleScreenDeviceDiscoveredEvents(screenDeviceEvents, pasting, exicting);
        HandleVariableReferenceDiscoveredEvents(variableReferenceEvents, oldVariableIdToNew);
        // Cleared so the second pass handles only events raised while the screens are rebuilt; an
        // id missing from the map throws InvalidOperationException, which this method does not
        // catch.
        variableReferenceEvents.Clear();

        // Each screen gets a new id; the old-to-new map lets the transitions point at the copies.
        var newScreensInfo = CreateScreenDeviceWithNewUId(screensInfo, out var oldScreenIdToNew);
        HandleVariableReferenceDiscoveredEvents(variableReferenceEvents, oldVariableIdToNew);
        var screenDevices = newScreensInfo.Select(s => s.Device).ToList();

        foreach (var device in screenDevices)
        {
            var controlElements = device.ScreenDocument.ActiveLayer.Children(new NInstanceOfTypeFilter(typeof(ControlElement)));
            // Elements get fresh ids before the host initializes them.
            InitializeElementsAfterPaste(controlElements);
            foreach (ControlElement ce in controlElements)
            {
                ce.InitializeAfterDeserialized(_host);
            }

            var deviceDescription = _host.GetDeviceDescription();
            device.ScreenDocument.SetDeviceDescription(deviceDescription);
            // Each document gets its own ModifiedService, built from the device and the host's
            // modified handler.
            var modifiedService = new ModifiedService(device.ScreenDocument, new[] { device, _host.GetModifiedEventHandler() });
            device.ScreenDocument.ServiceManager.AddService(modifiedService);
        }

        var screenShapes = screenDevices.Select(_screenshotShapeFactory.Create).ToList();
        var pastingData = new List<(ScreenBaseShape Shape, IEnumerable<TransitionToScreen> Transitions)>();
        foreach (var copyData in newScreensInfo)
        {
            // Shapes are matched to screens by new id; SingleOrDefault yields null when nothing
            // matches and throws if two shapes share the id.
            var shape = screenShapes.SingleOrDefault(shape => shape.ScreenProperty.Screen.UniqueId.Equals(copyData.Device.UniqueId));
            // Transitions are restored against the tree's screens and the pasted copies, using the
            // old-to-new id map.
            var transitions = RestoreTransitions(tree, copyData.Transitions, screenDevices, oldScreenIdToNew);
            pastingData.Add((shape, transitions));
        }

        tree.AddScreens(group, pastingData);
    }

    public async Task PasteTo(ScreenDrawingDocument screenDrawingDocument, NSelection selection)
    {
        // Only variable references are tracked here, and the handler is removed when the using
        // block ends.
        var variableReferenceEvents = new List<VariableReferenceNotResolvedEvent>();
        try
        {
            using (DomainEvents.RegisterHandler<VariableReferenceNotResolvedEvent>(ev => { variableReferenceEvents.Add(ev); }))
            {
                var clipboardData = await _clipboardTool.GetElementsData();
                AddVariablesToProject(clipboardData.Variables, out var oldVariableIdToNew);

                HandleVariableReferenceDiscoveredEvents(variableReferenceEvents, oldVariableIdToNew);
                // New ids before the insert, which makes the elements' variable references.
                InitializeElementsAfterPaste(new NNodeList(clipboardData.Elements.ToList()));
                // A failed transaction is not thrown; its error log lines are joined and shown to
                // the user.
                var transactionResult = Paste(clipboardData, screenDrawingDocument, selection);
                if (!transactionResult.Succeeded)
                {
                    _host.ShowMessage(string.Join(Resources.NewLine, transactionResult.ErrorLog.ToArray()));
                }
            }
        }
        catch (InvalidOperationException exception)
        {
            // Catches InvalidOperationException, such as the one raised for a variable id missing
            // from the map, and shows its message.
            _host.ShowMessage(exception.Message);
        }
    }
    private IEnumerable<TransitionToScreen> RestoreTransitions(Entities.VisualizationTree visualizationTree, IEnumerable<TransitionToScreen> listTransitions, IEnumerable<ScreenDevice> copingScreens,
                                                               Dictionary<Guid, Guid> oldScreenIdToNew)
    {
        var service = new RestoreTransitionsService(visualizationTree.ScreenDevices, _host);
        return service.Restore(listTransitions, copingScreens, oldScreenIdToNew);
    }

    private void AddVariablesToProject(IEnumerable<IVariableDescriptor> variables, out Dictionary<Guid, IVariableDescriptor> variablesMap)
    {
        // Example: ids A (normal), B (empty) and C (AddVariable throws ArgumentException) map A to
        // the added variable, B to the host's empty descriptor, and C to
        // NotSupportedVariable.Instance after a warning.
        variablesMap = new Dictionary<Guid, IVariableDescriptor>();
        foreach (var item in variables)
        {
            try
            {
                if (item.IsEmpty)
                {
                    // Empty descriptors are never added to the project; the first one seen for an
                    // id fixes its entry.
                    if (!variablesMap.ContainsKey(item.UniqueId))
                    {
                        variablesMap[item.UniqueId] = _host.EmptyVariableDescriptor;
                    }
                    continue;
                }
                var variable = _host.AddVariable(item);
                // A repeated non-empty id is added again, and the later result overwrites the map
                // entry.
                variablesMap[item.UniqueId] = variable;
            }
            catch (ArgumentException exception)
            {
                _host.ShowWarningToUser(exception.Message);
                variablesMap[item.UniqueId] = NotSupportedVariable.Instance;
            }
        }
    }

    /// <summary>
    /// When there is no usable group, SelectGroupForPaste yields null and the paste does nothing.
    /// </summary>
    public async Task PasteTo(IVisualizationTree visualizationTree) => await PasteTo(SelectGroupForPaste(visualizationTree.SelectedNodeDescriptions), visualizationTree);

    /// <summary>
    /// Always true; PasteTo decides whether a paste target exists.
    /// </summary>
    public bool CanPaste() => true;

    /// <summary>
    /// Examples: one selected group returns that group; screens all under group G return G; screens
    /// from two groups, or no screens at all, return null.
    /// </summary>
    private static ITreeNodeDescription? SelectGroupForPaste(IEnumerable<ITreeNodeDescription> selected)
    {
        var selectedItems = selected.ToList();
        if (selectedItems.Count == 1)
        {
            if (selectedItems.Single() is LoopViewModel selectedGroup)
            {
                return selectedGroup;
            }
        }

        var screens = selectedItems.OfType<ScreenViewModel>().ToList();
        var firstGroup = screens.FirstOrDefault()?.Parent as LoopViewModel;
        return screens.All(s => Equals(s.Parent, firstGroup)) ? firstGroup : null;
    }

    private static NTransactionResult Paste(ScreenDrawingDataObject pastingData, ScreenDrawingDocument document, NSelection selection)
    {
        var transactionResult = new NTransactionResult(NDR.TransactionPaste);
        // The insert and the selection run inside one paste transaction; on any exception the
        // history is rolled back and a Failed result carrying the error is returned rather than
        // thrown.
        document.HistoryService.StartTransaction(new GroupAction(NDR.TransactionPaste, document));
        try
        {
            var nlistOfElements = new NNodeList(pastingData.Elements.ToList());
            // Appends the elements to the active layer and merges the batch outcome into the
            // result.
            transactionResult.Combine(new Nevron.Diagram.Batches.NBatchInsert(document, nlistOfElements).Append(document.ActiveLayer, false), false);
            selection.SingleSelect(nlistOfElements);
        }
        catch (Exception e)
        {
            document.HistoryService.Rollback();
            transactionResult.LogError(e);
            transactionResult.Status = TransactionResultStatus.Failed;
            return transactionResult;
        }
        document.Commit();
        return transactionResult;
    }

    private List<ScreenCopyData> CreateScreenDeviceWithNewUId(IEnumerable<ScreenCopyData> screensInfo, out Dictionary<Guid, Guid> oldScreenIdToNew)
    {
        // Works on a copied list, keeping each entry's transitions and variables but swapping in
        // the rebuilt device.
        var list = screensInfo.ToList();
        oldScreenIdToNew = new Dictionary<Guid, Guid>();
        for (var i = 0; i < list.Count; i++)
        {
            var newScreenDevice = CreateScreenDeviceWithNewId(list[i].Device);
            oldScreenIdToNew[list[i].Device.UniqueId] = newScreenDevice.UniqueId;
            list[i] = new ScreenCopyData(newScreenDevice, list[i].Transitions, list[i].Variables);
        }

        return list;
    }

    private static void InitializeElementsAfterPaste(NNodeList elements)
    {
        // The explicit cast in foreach throws for any node that is not a ControlElement, so
        // callers pass only control elements.
        foreach (ControlElement? item in elements)
        {
            item.UniqueId = Guid.NewGuid();
        }
    }

    ScreenDevice CreateScreenDeviceWithNewId(ScreenDevice oldScreenDevice)
    {
        // Throws InvalidCastException unless the document is a SymbolsScreenDrawingDocument.
        var symbolsScreenSnapshot = ((SymbolsScreenDrawingDocument)oldScreenDevice.ScreenDocument).CreateSnapshot();
        // The document copy gets a new id but keeps the line layout, size and element snapshots.
        var snapshot = new SymbolsScreenDocumentSnapshot(Guid.NewGuid(), symbolsScreenSnapshot.SymbolsPerLine, symbolsScreenSnapshot.CountLines, symbolsScreenSnapshot.Width, symbolsScreenSnapshot.Height,
                                                         symbolsScreenSnapshot.ElementSnapshots);
        // The device gets a separate new id, keeps its title and description, and takes the host's
        // current device description.
        return new ScreenDevice(new ScreenDeviceSnapshot(Guid.NewGuid(), oldScreenDevice.Title, oldScreenDevice.Description, snapshot), _host.GetDeviceDescription());
    }

    private static void HandleVariableReferenceDiscoveredEvents(IEnumerable<VariableReferenceNotResolvedEvent> events, IDictionary<Guid, IVariableDescriptor> oldVariableIdToNew)
    {
        foreach (var ev in events)
        {
            // Each event names a target object, a field handle and the variable id it refers to.
            if (!oldVariableIdToNew.TryGetValue(ev.VariableUId, out var variableDescriptor))
            {
                throw new InvalidOperationException();
            }

            var field = FieldInfo.GetFieldFromHandle(ev.FieldHandle);
            // NotSupportedVariable entries fall back to the event's default property value.
            field.SetValue(ev.Target, variableDescriptor is NotSupportedVariable ? ev.DefaultPropertyValue : variableDescriptor);
        }
    }

    private static void HandleScreenDeviceDiscoveredEvents(IEnumerable<ScreenDeviceDiscoveredEvent> events, IDictionary<Guid, ScreenDevice> pastingScreens, IDictionary<Guid, ScreenDevice> existScreens)
    {
        foreach (var ev in events)
        {
            var device = pastingScreens.TryGetValue(ev.ScreenDeviceUId, out var screenDevice) ? screenDevice : existScreens.TryGetValue(ev.ScreenDeviceUId, out var exictingScreen) ? exictingScreen : ScreenDevice.Empty;
            var field = FieldInfo.GetFieldFromHandle(ev.FieldHandle);
            // The field receives a hidden PropertyValue wrapping the resolved device, even when
            // that device is ScreenDevice.Empty.
            field.SetValue(ev.Target, new PropertyValue(string.Empty, VariableType.Hidden) { Value = device });
        }
    }
}
