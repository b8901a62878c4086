/*
 * Moves screens and screen elements through the Windows clipboard as JSON text. Each SetData
 * overload turns domain objects into snapshots and then into store models, packs the related
 * variables into a string through the host, serializes a wrapper with shared converter options and
 * stores it under its own clipboard format. The matching Get method reads that format back,
 * rebuilds domain objects from the store models and awaits the host to unpack the variables.
 * Screens and elements use separate formats, so a paste of one kind never reads the other.
 */
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.ApplicationLayer.CopyPaste;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Infrastructure.Adapters;
using ElreVio.Visualization.Infrastructure.Adapters.JsonConverters;
using ElreVio.Visualization.Infrastructure.Adapters.Series200;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using ElreVio.Visualization.Properties;

using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ElreVio.Visualization.Infrastructure.Details.Series200;

internal class ClipboardTool : IClipboardTool
{
    /// <summary>
    /// JSON wrapper for one copied screen: its device store model, its transitions and its
    /// variables already packed into a string.
    /// </summary>
    private sealed class ScreenClipboardObject
    {
        public ScreenDeviceStoreModel ScreenDeviceStoreModel { get; init; }

        public TransitionToScreenStoreModel[] TransitionToScreenStoreModels { get; init; }

        public string Variables { get; init; }

        internal static ScreenClipboardObject From(ScreenDeviceStoreModel screenDeviceStoreModel,
            IEnumerable<TransitionToScreenStoreModel> transitionToScreenStoreModels,
            string variables)
        {
            return new ScreenClipboardObject
            {
                ScreenDeviceStoreModel = screenDeviceStoreModel,
                TransitionToScreenStoreModels = transitionToScreenStoreModels.ToArray(),
                Variables = variables
            };
        }
    }

    /// <summary>
    /// JSON wrapper for a copied set of screen elements and their packed variables.
    /// </summary>
    private sealed class ElementsClipboardObject
    {
        public BaseElementStoreModel[] ControlElements { get; init; }

        public string Variables { get; init; }

        internal static ElementsClipboardObject From(IEnumerable<BaseElementStoreModel> controlElements, string variables)
        {
            return new ElementsClipboardObject
            {
                ControlElements = controlElements.ToArray(),
                Variables = variables
            };
        }
    }

    /// <summary>
    /// Clipboard format name for screen data; elements use Resources.VisualizationDataObject
    /// instead.
    /// </summary>
    private const string DataCopyFormat = "ElreVio.Visualization.Screens";
    private readonly IHostContract _host;

    private readonly JsonSerializerOptions _jsonSerializerOptions;

    public ClipboardTool(IHostContract host)
    {
        _host = host;

        if (_host == null)
        {
            throw new ArgumentNullException(nameof(host));
        }

        // One options instance is used for both writing and reading, so a copy and its later paste
        // go through the same converter list.
        _jsonSerializerOptions = new JsonSerializerOptions
        {
            Converters =
            {
                new ImageConverter(),
                new ObjectToInferredTypesConverter(),
                new TransitionConditionConverter(),
                new ElementConverter(),
                new ElementPropertyConverter(),
                new PrimitiveConverter()
            }
        };

    }

    /// <summary>
    /// Each screen is snapshotted into store models and its variables are packed on their own, then
    /// the whole list is written as one JSON array, so a paste restores all the screens together.
    /// </summary>
    public void SetData(IEnumerable<ScreenCopyData> copyData)
    {
        var items = new List<ScreenClipboardObject>();

        foreach (var item in copyData)
        {
            var device = ScreenDeviceStoreModel.From(item.Device.CreateSnapshot());
            var transitions = item.Transitions.Select(item => TransitionToScreenStoreModel.From(item.CreateSnapshot())).ToArray();
            var variables = _host.PackVariablesToString(item.Variables);

            items.Add(ScreenClipboardObject.From(device, transitions, variables));
        }

        var serializedCopyData = JsonSerializer.Serialize(items, _jsonSerializerOptions);

        Clipboard.SetData(DataCopyFormat, serializedCopyData);
    }

    public void SetData(ScreenDrawingDataObject copyData)
    {
        // Element snapshots are translated into store models; the deferred Select runs when From
        // copies the elements into an array.
        var elements = copyData.Elements.Select(item => ScreenDocumentTranslator.To(item.CreateSnapshot()));

        var variables = _host.PackVariablesToString(copyData.Variables);

        var copyDataObject = JsonSerializer.Serialize(ElementsClipboardObject.From(elements, variables), _jsonSerializerOptions);

        Clipboard.SetData(Resources.VisualizationDataObject, copyDataObject);
    }

    public async Task<IEnumerable<ScreenCopyData>> GetScreenData()
    {
        var pasteData = new List<ScreenCopyData>();

        // Throws InvalidOperationException when the clipboard holds no string under the screen
        // format or when the JSON deserializes to null.
        var screenData = JsonSerializer.Deserialize<IEnumerable<ScreenClipboardObject>>((Clipboard.GetData(DataCopyFormat) as string) ??
            throw new InvalidOperationException(Resources.ClipboardDataFormatError), _jsonSerializerOptions)
            ?? throw new InvalidOperationException();

        foreach (var item in screenData)
        {
            // Each device is rebuilt with the device description of the current host.
            var device = new ScreenDevice(item.ScreenDeviceStoreModel.CreateScreenDeviceSnapshot(),
                _host.GetDeviceDescription());

            // The transitions sequence is deferred, so every enumeration builds new
            // TransitionToScreen objects.
            var transitions = item.TransitionToScreenStoreModels.Select(item =>
                new TransitionToScreen(item.CreateTransitionSnapshot(), null));

            // Variables are unpacked one screen at a time, and each await finishes before the next
            // screen is handled.
            var variables = await _host.UnpackVariablesFromString(item.Variables);

            pasteData.Add(new ScreenCopyData(device, transitions, variables));
        }

        return pasteData;
    }

    public async Task<ScreenDrawingDataObject> GetElementsData()
    {
        // The format check and the string cast both throw the same InvalidOperationException with
        // the format-error message.
        if (!Clipboard.ContainsData(Resources.VisualizationDataObject))
        {
            throw new InvalidOperationException(Resources.ClipboardDataFormatError);
        }

        var clipboardData = Clipboard.GetData(Resources.VisualizationDataObject) as string ??
            throw new InvalidOperationException(Resources.ClipboardDataFormatError);


        var clipboardObject = JsonSerializer.Deserialize<ElementsClipboardObject>(clipboardData, _jsonSerializerOptions)
            ?? throw new InvalidOperationException();

        var variables = await _host.UnpackVariablesFromString(clipboardObject.Variables);

        // One display rendering, built from the current device family's display, is shared by
        // every pasted element.
        var displayRendering = DisplayRenderingFactory.Create(_host.GetDeviceDescription().DeviceFamily.Display);

        var controlElements = clipboardObject.ControlElements.Select<BaseElementStoreModel, ControlElement>(item =>
        {
            var elementSnapshot = ScreenDocumentTranslator.From(item);
            // The snapshot's TypeName chooses which element class to rebuild; any other name
            // throws NotSupportedException, and since ToList runs at once, one unknown element
            // fails the whole paste.
            return elementSnapshot.TypeName switch
            {
                nameof(ElementBooleanInput) => ElementBooleanInput.FromSnapshot(elementSnapshot, displayRendering),
                nameof(ElementButton) => ElementButton.FromSnapshot(elementSnapshot, displayRendering),
                nameof(ElementClock) => ElementClock.FromSnapshot(elementSnapshot, displayRendering),
                nameof(ElementComboBox) => ElementComboBox.FromSnapshot(elementSnapshot, displayRendering),
                nameof(ElementDynamicText) => ElementDynamicText.FromSnapshot(elementSnapshot, displayRendering),
                nameof(ElementIntFloatInput) => ElementIntFloatInput.FromSnapshot(elementSnapshot, displayRendering),
                nameof(ElementLabel) => ElementLabel.FromSnapshot(elementSnapshot, displayRendering),
                _ => throw new NotSupportedException()
            };
        }).ToList();

        return new ScreenDrawingDataObject(controlElements, variables);
    }
}
