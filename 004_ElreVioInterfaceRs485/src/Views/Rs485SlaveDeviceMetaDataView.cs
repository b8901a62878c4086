using System.Linq;
using System.Windows.Forms;
using ElreVio.InterfaceRs485.Models;
using ElreVio.InterfaceRs485.Properties;
using Owen.General;

namespace ElreVio.InterfaceRs485.Views
{
    /// <summary>
    /// Shows a device template's descriptive data: image, name, description, author and dates, and
    /// its variables.
    /// </summary>
    public sealed class Rs485SlaveDeviceMetaDataView : UserControl
    {
        private readonly PictureBox _image = new PictureBox { Dock = DockStyle.Left, Width = 72, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Label _name = new Label { Name = "nameLabel", Dock = DockStyle.Top, Height = 20, Font = new System.Drawing.Font(DefaultFont, System.Drawing.FontStyle.Bold) };
        private readonly Label _description = new Label { Name = "descriptionLabel", Dock = DockStyle.Top, Height = 34 };
        private readonly Label _dates = new Label { Name = "datesLabel", Dock = DockStyle.Top, Height = 20 };
        private readonly ListView _variables = new ListView { Name = "variablesListView", Dock = DockStyle.Top, Height = 120, View = View.Details, FullRowSelect = true };

        public Rs485SlaveDeviceMetaDataView()
        {
            _variables.Columns.Add(Resources.VariableName, 120);
            _variables.Columns.Add(Resources.Type, 80);
            _variables.Columns.Add(Owen.ExternalInterfaces.Properties.Resources.String9, 70);
            _variables.Columns.Add(Owen.ExternalInterfaces.Properties.Resources.String10, 150);
            var text = new Panel { Dock = DockStyle.Fill };
            // Docked controls are laid out from the last added, so the name sits on top, then the
            // description, the dates and the variable list.
            text.Controls.AddRange(new Control[] { _variables, _dates, _description, _name });
            Controls.Add(text);
            // The image is added after the panel, so it docks left first and the panel fills what
            // is left.
            Controls.Add(_image);
            Height = 200;
        }

        public void DisplayMetaData(DeviceMetaData metaData)
        {
            _image.Image = metaData.Image;
            _name.Text = metaData.Name;
            _description.Text = metaData.Description;
            // The author is argument 0 of the format, then the creation and the modification date.
            _dates.Text = string.Format(Resources.MetaDataDates, metaData.Author, metaData.CreationDateTime, metaData.ModificationDateTime);
            // Cleared first, so showing another template replaces the rows instead of appending to
            // them.
            _variables.Items.Clear();
            // Each row's texts follow the column order set in the constructor: name, type,
            // register, comment.
            _variables.Items.AddRange(metaData.Variables
                .Select(variable => new ListViewItem(new[] { variable.VariableName, EnumHelper.GetDescription(variable.VariableDataType), variable.VariableRegister.ToString(), variable.Comment }))
                .ToArray());
        }
    }
}
