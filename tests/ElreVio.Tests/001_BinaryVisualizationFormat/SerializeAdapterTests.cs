using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ElreVio.BinaryVisualizationFormat;
using ElreVio.GraphicInterfaces;
using Examples;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Services;
using Xunit;

namespace ElreVio.Tests.BinaryVisualizationFormat
{
    /// <summary>
    /// The packer as the editor uses it, on the example's visualization.
    /// </summary>
    public class SerializeAdapterTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own random folder, so generated files never meet across tests;
        /// Dispose removes it with everything in it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly VizuModel _model = new VizuModel();
        private readonly VizuResources _resources = new VizuResources();
        /// <summary>
        /// The image records that ConvertImage produces, keyed by the image's Guid.
        /// </summary>
        private readonly Dictionary<Guid, byte[]> _used = new Dictionary<Guid, byte[]>();

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private SerializeAdapter Adapter(string displayType = DisplayTypes.GraphicDisplayLowResources) =>
            BinaryVisualizationExample.CreateAdapter(_folder, displayType, _model, _used);

        private SerializeAdapter Build()
        {
            var adapter = Adapter();
            adapter.Build(_model.Root, _resources);
            return adapter;
        }

        private List<DescriptionItem> Exp() =>
            DescriptionItemSerializer.Deserialze(File.OpenRead(Path.Combine(_folder, BinaryVisualizationExample.Container))).ToList();

        [Fact]
        public void BuildRegistersAndWritesTheBinaryAndTheExpFile()
        {
            Build();

            var resource = _resources.Resources.Single();
            var binary = resource.Resource.ToArray();
            Assert.Equal(((ushort)0x6000, "VizuConfig.bin"), (resource.Address, resource.Name));
            Assert.Equal(binary, File.ReadAllBytes(Path.Combine(_folder, "VizuConfig.bin")));
            // The packed tree (root object Visualization, type 1), then the image record.
            Assert.Equal(1, binary[0]);
            // The binary ends with the one image record, byte for byte.
            Assert.Equal(_used.Values.Single(), binary.Skip(binary.Length - _used.Values.Single().Length));
            Assert.StartsWith("Object type 1", File.ReadAllText(Path.Combine(_folder, "ConfigBin.txt")));
            // One exp node per variable (T: UNSIGNED 4, Alarm: ENUM 1), each linked to its variable.
            var exp = Exp();
            Assert.Equal(new[] { "VISU_P0", "VISU_P1" }, exp.GetNodes("NODE_KAT").Single().Children.Select(n => n.GetPropertyValue("PROPERTY")));
            Assert.Equal(new[] { "UNSIGNED4", "ENUM1" }, exp.GetNodes("PROPERTIES").Single().Children.Select(p => p.GetPropertyValue("TYPE") + p.GetPropertyValue("SIZE")));
            // The descriptor values are consecutive, one per variable, in the same order as the
            // nodes.
            Assert.Equal(new[] { "1342177280", "1342177281" }, exp.GetNodes("DESCRIPTORS").Single().Children.Select(d => d.GetPropertyValue("M0x0D")));
            // Each link is the variable's id, the container name, its index in the container and
            // whether it is read-write.
            Assert.Equal(new[] { (_model.Temperature.Id, "VISU", 0, true), (_model.Alarm.Id, "VISU", 1, true) }, _resources.Links);
        }

        [Fact]
        public void ConvertImageAppendsOnePngRecordPerImage()
        {
            var adapter = Adapter();
            var first = Guid.NewGuid();

            var reference = adapter.ConvertImage(new Bitmap(3, 2), first, "first").ToArray();
            var again = adapter.ConvertImage(new Bitmap(3, 2), first, "first");
            var second = adapter.ConvertImage(new Bitmap(1, 1), Guid.NewGuid(), "second");

            // A reference is a zero byte and then the record's offset as a 32-bit integer, so the
            // first image at offset 0 gives five zeros.
            Assert.Equal(new byte[5], reference);
            // The same Guid again gives the same reference and adds no record.
            Assert.Equal(reference, again);
            var record = _used[first];
            // Length of what follows, image, PNG, width 3, height 2, the PNG file.
            Assert.Equal(record.Length - 4, BitConverter.ToInt32(record, 0));
            // Width and height take two little-endian bytes each.
            Assert.Equal(new byte[] { 1, 3, 3, 0, 2, 0, 0x89, (byte)'P', (byte)'N', (byte)'G' }, record.Skip(4).Take(10));
            // The second record starts where the first ends, so its offset is the first record's
            // length.
            Assert.Equal(new byte[] { 0 }.Concat(BitConverter.GetBytes(record.Length)), second);
        }

        [Fact]
        public void VariablesAreNumberedAfterTheScreens()
        {
            var adapter = Build();

            // The two screens take the ids below these; an unknown Guid throws rather than giving
            // a default.
            Assert.Equal(3, adapter.GetVariableId(_model.Temperature.Id));
            Assert.Equal(4, adapter.GetVariableId(_model.Alarm.Id));
            Assert.Throws<KeyNotFoundException>(() => adapter.GetVariableId(Guid.NewGuid()));
        }

        [Theory]
        // Two screens of 284, label 88, integer editor 564, indication 80, label 88, two variables of 20.
        [InlineData(DisplayTypes.GraphicDisplayLowResources, 1428)]
        // The larger screen: four interactive elements of 88 and one transition of 48.
        [InlineData(DisplayTypes.SlotDisplay, 400)]
        public void RamUsageIsEstimatedPerDisplayType(string displayType, int bytes)
        {
            // 2 × 284 + 88 + 564 + 80 + 88 + 2 × 20 = 1428; 4 × 88 + 48 = 400.
            Assert.Equal(bytes, Adapter(displayType).CalculateDeviceRamUsage(_model.Root));
        }

        [Fact]
        public void ASlotDisplayWithoutScreensNeedsNoRam()
        {
            Assert.Equal(0, Adapter(DisplayTypes.SlotDisplay).CalculateDeviceRamUsage(new VizuRoot()));
        }

        [Fact]
        public void VariableOffsetsAreAlignedToTheirSlots()
        {
            var calculator = new PrMemoryAddressCalculator();

            var offsets = new[] { VariableType.Bool, VariableType.Dint, VariableType.StdArray, VariableType.Bool, VariableType.StdArray }
                .Select(t => calculator.GetVariableOffset(new VizuVariable("v", t)));

            // Each offset is rounded up to the variable's slot: the Dint waits for 4 after a Bool
            // at 0, and the second StdArray waits for 12 after a Bool at 10.
            Assert.Equal(new ushort[] { 0, 4, 8, 10, 12 }, offsets);
        }

        [Fact]
        public void ABindingIsReadWriteOnlyWhenOneOfItsUsesIs()
        {
            // Left with the indication, which sets its binding read-only.
            _model.Main.Buttons.Clear();
            _model.Alarms.TransitionList.Clear();

            Build();

            // Alarm is the second link; with no writing use left it becomes read-only.
            Assert.Equal((_model.Alarm.Id, "VISU", 1, false), _resources.Links[1]);
        }

        [Fact]
        public void ATemplatePropertyOfTheSameTypeAndSizeIsReused()
        {
            var adapter = Adapter();
            // The template's BIT property is ENUM of size 1, like Alarm, so Alarm reuses it and
            // only the temperature gets a new VISU property.
            File.WriteAllText(Path.Combine(_folder, BinaryVisualizationExample.Template), "<CONTAINER>\nNAME=VISU\n</CONTAINER>\n<PROPERTIES>\n"
                + "<PROPERTY BIT>\nREAD=YES\nWRITE=YES\nOPERATIVE=YES\nKOMPLEX_TYPES=NO\nTYPE=ENUM\nSIZE=1\n</PROPERTY>\n</PROPERTIES>\n"
                + "<DESCRIPTORS>\n</DESCRIPTORS>\n<NODE_KAT>\n</NODE_KAT>\n");

            adapter.Build(_model.Root, _resources);

            Assert.Equal(new[] { "VISU_P0", "BIT" }, Exp().GetNodes("NODE_KAT").Single().Children.Select(n => n.GetPropertyValue("PROPERTY")));
        }

        [Fact]
        public void ATemplateWithoutNodeCatalogIsRefused()
        {
            var adapter = Adapter();
            File.WriteAllText(Path.Combine(_folder, BinaryVisualizationExample.Template), "<CONTAINER>\nNAME=VISU\n</CONTAINER>\n");

            var error = Assert.Throws<InvalidOperationException>(() => adapter.Build(_model.Root, _resources));

            Assert.Equal("The exp.xml file has no node named NODE_KAT", error.Message);
        }

        [Fact]
        public void WhatTheDeviceDoesNotKnowIsRefused()
        {
            _model.Main.PropertyList.Add(new VizuProperty("Background", VariableType.Byte, (byte)1));
            var error = Assert.Throws<ArgumentException>(() => Build());
            Assert.Equal("Object: VisualEditorModel or Attribute: Background is missing from IDsFromTargets.xml", error.Message);

            _model.Main.PropertyList.Clear();
            // An unknown control is refused by the build and by the RAM estimate, but with
            // different exceptions.
            _model.Alarms.Controls.Add(new VizuControl("RectangleModel"));
            Assert.Throws<ArgumentException>(() => Build());
            Assert.Throws<NotSupportedException>(() => Adapter().CalculateDeviceRamUsage(_model.Root));

            // Index 1 is the rectangle just added after the one control the screen already had.
            _model.Alarms.Controls.RemoveAt(1);
            _model.Main.Buttons.Add(new VizuButton(2, "F2", new VizuProperty("ShortClick", VariableType.Action,
                new VizuActionGroup(new VizuAction(ActionType.SetToTrue, _model.Alarm.Id) { Variable = _model.Alarm }))));
            Assert.Throws<ArgumentException>(() => Build());
        }

        [Fact]
        public void AVisualizationWithoutScreensBuildsNothing()
        {
            // With no screens nothing is registered and no binary is written.
            Adapter().Build(new VizuRoot(), _resources);

            Assert.Empty(_resources.Resources);
            Assert.False(File.Exists(Path.Combine(_folder, "VizuConfig.bin")));
        }

        [Fact]
        public void ADynamicTextWithoutStringsBuilds()
        {
            // A string group with no strings still packs.
            _model.Alarms.Controls.Add(new VizuControl("DynamicTextModel", new VizuProperty("Strings", VariableType.String16, new EmptyStrings())));
            Build();

            Assert.Single(_resources.Resources);
        }

        private class EmptyStrings : IDynamicStringGroup
        {
            public IEnumerable<IDynamicString> Strings => Enumerable.Empty<IDynamicString>();
        }
    }
}
