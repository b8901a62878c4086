using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElreVio.SymbolScreen;
using ElreVio.SymbolScreen.Enums;
using ElreVio.SymbolScreen.Models;
using Host;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace ElreVio.Tests.SymbolScreen
{
    // The symbol screen module as the start joins it: its page, and its parameters to the device and back.
    [Collection("Host")]
    public class SymbolScreenTests
    {
        /// <summary>
        /// The device the host writes to and reads from. The tests fill and read its Memory
        /// directly instead of going through the page.
        /// </summary>
        private readonly Device _device = new Device();
        private readonly JoinedModule _screen;

        public SymbolScreenTests()
        {
            // Every message box is answered with OK, so no dialog can stop a test.
            var host = new ModuleHost(new Messages((text, buttons, owner) => DialogResult.OK), new Notifications(), _device);
            Project = new Project(host, Modules.All);
            // Single fails unless the start joins exactly one symbol screen module.
            _screen = Project.Modules.Single(m => m.Module is SymbolScreenModule);
        }

        private Project Project { get; }

        private SymbolScreenModel Model => (SymbolScreenModel)_screen.Model;

        /// <summary>
        /// The search includes nested controls. Single fails when a name is missing or used twice.
        /// </summary>
        private T Find<T>(string name) where T : Control => (T)_screen.Container.Content.Controls.Find(name, true).Single();

        [Fact]
        public void Join_GivesTypeNameDefaultModelAndNode()
        {
            Assert.Equal("Symbol screen", _screen.Module.GetTypeName());
            Assert.Equal("Symbol screen", _screen.Container.GetTreeNode().Text);
            // A fresh join gives these defaults: 30 s backlight, brightness 70, contrast 50, and
            // not modified.
            Assert.Equal((BackLight.Active30Sec, 70, 50, false), (Model.BackLight, Model.Brightness, Model.Contrast, Model.IsModified));
        }

        [Fact]
        public void Page_ShowsTheSettingsAndWritesChangesToTheModel()
        {
            var backLight = Find<NComboBox>("backLightCombobox");
            Assert.Equal(new[] { "Off", "On for 10 seconds", "On for 30 seconds", "On for 1 minute", "On for 10 minutes", "Always on" },
                backLight.Items.Cast<object>().Select(backLight.GetItemText));
            Assert.Equal(BackLight.Active30Sec, backLight.SelectedItem);
            Assert.Equal("Brightness", Find<Label>("brightLabel").Text);

            // Only the controls are set here, so the model must follow them and mark itself
            // modified.
            backLight.SelectedItem = BackLight.Active1Min;
            Find<NTrackBar>("brightTrackbar").TrackBarElement.Value = 40;
            Find<NTrackBar>("contrastTrackBar").TrackBarElement.Value = 65;

            Assert.Equal((BackLight.Active1Min, 40, 65, true), (Model.BackLight, Model.Brightness, Model.Contrast, Model.IsModified));
            Assert.Equal("40%", Find<Label>("brightValLabel").Text);
        }

        [Fact]
        public void WriteToDevice_SendsTheThreeParameters()
        {
            Find<NComboBox>("backLightCombobox").SelectedItem = BackLight.AlwaysOn;
            Find<NTrackBar>("brightTrackbar").TrackBarElement.Value = 40;

            Project.WriteToDevice();

            // Only the LCd. keys are compared, so other modules' parameters in the same memory do
            // not matter. Contrast was not touched and goes out as its default 50.
            Assert.Equal(new Dictionary<string, string> { { "LCd.t", "5" }, { "LCd.L", "40" }, { "LCd.C", "50" } }, _device.Memory.Where(parameter => parameter.Key.StartsWith("LCd.")));
        }

        [Fact]
        public void ReadFromDevice_UpdatesModelAndPage()
        {
            _device.Memory["LCd.t"] = "0";
            _device.Memory["LCd.L"] = "15";
            _device.Memory["LCd.C"] = "90";

            // An empty result means every parameter was read.
            Assert.Equal(string.Empty, Project.ReadFromDevice());

            Assert.Equal((BackLight.TurnOff, 15, 90), (Model.BackLight, Model.Brightness, Model.Contrast));
            Assert.Equal(BackLight.TurnOff, Find<NComboBox>("backLightCombobox").SelectedItem);
            Assert.Equal(90, Find<NTrackBar>("contrastTrackBar").TrackBarElement.Value);
        }

        [Fact]
        public void ReadFromDevice_ReportsValuesThatDoNotFitAndReadsTheRest()
        {
            // "Dim" is no backlight value and 300 does not fit Brightness. Both keep their
            // defaults, while contrast is still read: one bad parameter does not stop the rest.
            _device.Memory["LCd.t"] = "Dim";
            _device.Memory["LCd.L"] = "300";
            _device.Memory["LCd.C"] = "20";

            var errors = Project.ReadFromDevice();

            Assert.Contains("<b>Cannot read the parameter into BackLight.</b>", errors);
            Assert.Contains("<b>Cannot read the parameter into Brightness.</b>", errors);
            Assert.Equal((BackLight.Active30Sec, 70, 20), (Model.BackLight, Model.Brightness, Model.Contrast));
        }
    }
}
