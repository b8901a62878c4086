/*
 * Presents the RS-485 interface settings of one module as an editable form: slot, mode, protocol,
 * speed, stop bits, parity, data bits, timeout and comment. A presenter reads and writes the typed
 * properties, which map to the selected items of combo boxes filled from enums. It also listens to
 * the change events; each is raised when the matching combo box changes selection or a text box is
 * validated. Setting Mode rebuilds the protocol list, and setting Parity rebuilds the stop-bits
 * list, so Protocol and StopBitsCount values set before them can be overwritten.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using Rs485Protocol = Owen.ProgrammableRelay.ModbusDefinitions.Rs485Protocol;

namespace InterfaceRs485.Views
{
	public sealed partial class Interface485View : UserControl
    {
        #region Public Members

        /// <summary>
        /// The rich text label is created in the constructor and is not added to this view's own
        /// controls; it is disposed together with the view.
        /// </summary>
        public Control TopControl
        {
            get { return _topControl; }
        }

        /// <summary>
        /// These are the commands of the toolbar placed inside nuiPanel1, so commands added here
        /// show up in that toolbar.
        /// </summary>
        public NCommandCollection ToolBarCommands
        {
            get { return _toolBar.Commands; }
        }

        public int SlotNumber
        {
            // This is a zero-based index, while ApplySlotSettings shows slot numbers starting at
            // 1, so slot 2 is index 1.
            get { return slotNumCombobox.SelectedIndex; }
            set { slotNumCombobox.SelectedIndex = value; }
        }

        public Rs485Mode Mode
        {
            get
            {
                // The unboxing cast assumes the list holds Rs485Mode values; with no selection the
                // enum's default value is returned.
                object value = modeCombobox.SelectedItem;
                return value == null ? default(Rs485Mode) : (Rs485Mode)value;
            }
            set
            {
                // The selection is set first, then the timeout and protocol controls are adjusted
                // to the new mode, which also resets the protocol selection.
                modeCombobox.SelectedItem = value;
                ApplyModeVisualChanges(value);
            }
        }

        public Rs485Protocol Protocol
        {
            get
            {
                object value = protocolCombobox.SelectedItem;
                // The getters of this group return a fixed fallback instead of throwing when
                // nothing is selected; here that fallback is ModbusRtu.
                return value == null ? Rs485Protocol.ModbusRtu : (Rs485Protocol)value;
            }
            set { protocolCombobox.SelectedItem = value; }
        }

        public String InterfaceType
        {
            get { return typeNameLabel.Text; }
            set { typeNameLabel.Text = value; }
        }

        public ElreVio.InterfaceRs485.Rs485Speed Speed
        {
            get
            {
                object value = speedCombobox.SelectedItem;
                return value == null ? ElreVio.InterfaceRs485.Rs485Speed.Sp9600 : (ElreVio.InterfaceRs485.Rs485Speed)value;
            }
            set { speedCombobox.SelectedItem = value; }
        }

        public ElreVio.InterfaceRs485.Rs485StopBitsCount StopBitsCount
        {
            get
            {
                object value = stopBitsCombobox.SelectedItem;
                return value == null
                    ? ElreVio.InterfaceRs485.Rs485StopBitsCount.Bits_1
                    : (ElreVio.InterfaceRs485.Rs485StopBitsCount) value;
            }
            set { stopBitsCombobox.SelectedItem = value; }
        }

        public ElreVio.InterfaceRs485.Rs485Parity Parity
        {
            get
            {
                object value = parityCombobox.SelectedItem;
                return value == null ? ElreVio.InterfaceRs485.Rs485Parity.No : (ElreVio.InterfaceRs485.Rs485Parity)value;
            }
            set
            {
                // The stop-bits list is rebuilt after the parity changes, so any parity except No
                // leaves only one stop-bit choice.
                parityCombobox.SelectedItem = value;
                ApplyParityVisualChanges(value);
            }
        }

        public ElreVio.InterfaceRs485.Rs485DataBits DataBits
        {
            get
            {
                object value = dataBitsCombobox.SelectedItem;
                return value == null
                    ? ElreVio.InterfaceRs485.Rs485DataBits.Bits_8
                    : (ElreVio.InterfaceRs485.Rs485DataBits) value;
            }
            set { dataBitsCombobox.SelectedItem = value; }
        }

        /// <summary>
        /// The text is returned unparsed; the designer limits the box to non-negative integer
        /// input, but the box can still be empty.
        /// </summary>
        public String TimeOut
        {
            get { return timeoutTextBox.Text; }
            set { timeoutTextBox.Text = value; }
        }

        public String Comment
        {
            get { return commentTextBox.Text; }
            // Calling ToString on the string means a null value throws NullReferenceException
            // instead of clearing the box.
            set { commentTextBox.Text = value.ToString(CultureInfo.InvariantCulture); }
        }

        #endregion

        #region Construkt and Init

        public Interface485View(DeviceDescription deviceDescription)
        {
            // The designer controls must exist before anything below touches them.
            InitializeComponent();
            typeNameLabel.Text = ElreVio.InterfaceRs485.Properties.Resources.InterfaceType;

            // The toolbar is built in code and placed inside nuiPanel1; ToolBarCommands exposes
            // its commands.
            _toolBar = new NToolbar
            {
                BackgroundType = Nevron.UI.WinForm.Controls.BackgroundType.ForcedFade,
                HasGripper = false
            };

            nuiPanel1.Controls.Add(_toolBar);

            //
            // _topControl
            //
            _topControl = new NRichTextLabel {Height = (int) (Height*0.20)};
            // The height is 20% of the view's height at construction time, e.g. 400 px gives 80.
            // Shadow and stroke are turned off, and the fill uses the current skin's control
            // color.
            _topControl.ShadowInfo.Draw = false;
            _topControl.Item.ContentAlign = System.Drawing.ContentAlignment.TopLeft;
            _topControl.Item.Padding = new Nevron.UI.NPadding(5);
            _topControl.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
            _topControl.FillInfo.Color = Nevron.UI.WinForm.Controls.NSkinManager.Instance.Skin.Palette.Control;
            _topControl.StrokeInfo.Draw = false;

            //
            // modeCombobox
            //
            modeCombobox.FillComboBox<Rs485Mode>();

            //
            // speedCombobox
            //
            speedCombobox.FillComboBox<ElreVio.InterfaceRs485.Rs485Speed>();

            //
            // stopBitsCombobox
            //
            stopBitsCombobox.FillComboBox<ElreVio.InterfaceRs485.Rs485StopBitsCount>();

            //
            // parityCombobox
            //
            parityCombobox.FillComboBox<ElreVio.InterfaceRs485.Rs485Parity>();

            //
            // dataBitsCombobox
            //
            dataBitsCombobox.FillComboBox<ElreVio.InterfaceRs485.Rs485DataBits>();

            // The protocol list is not filled here; it gets items only when Mode is set, through
            // ApplyModeVisualChanges. Handlers are attached after the other lists are filled, so
            // filling them raises none of the public events.
            AttachToEvents();

            // _topControl is not in this view's Controls collection, so base disposal would not
            // reach it; it is disposed explicitly here.
            Disposed += delegate { _topControl.Dispose(); };

            // Without master Modbus support, the mode, parity and data-bits controls stay
            // disabled. The user cannot change them, but the properties can still set them.
            bool masterModbusSupported = deviceDescription.MasterModbus.IsSupported();

            modeLabel.Enabled = modeCombobox.Enabled =
            parityLabel.Enabled = parityCombobox.Enabled =
            dataBitsLabel.Enabled = dataBitsCombobox.Enabled = masterModbusSupported;

        }

        /// <summary>
        /// Rebuilds the slot list as the numbers 1 to slotCount (for example, 3 gives 1, 2, 3) and
        /// then selects the zero-based selectedIndex.
        /// </summary>
        public void ApplySlotSettings(int slotCount, int selectedIndex)
        {
            if (slotNumCombobox.Items.Count > 0)
                slotNumCombobox.Items.Clear();
            for (int i = 0; i < slotCount; i++)
            {
                slotNumCombobox.Items.Add(i + 1);
            }
            // The handler is detached around the assignment, so this programmatic selection does
            // not raise SlotNumberChanged. Handlers on the other controls stay attached.
            slotNumCombobox.SelectedIndexChanged -= OnslotNumComboboxSelectedIndexChanged;
            slotNumCombobox.SelectedIndex = selectedIndex;
            slotNumCombobox.SelectedIndexChanged += OnslotNumComboboxSelectedIndexChanged;
        }
        #endregion

        #region Event Handling


        /// <summary>
        /// Every event is raised with null EventArgs and carries no value, so subscribers read the
        /// matching property.
        /// </summary>
        public event EventHandler<EventArgs>
            SlotNumberChanged,
            ModeChanged,
            ProtocolChanged,
            SpeedChanged,
            StopBitsCountChanged,
            ParityChanged,
            DataBitsChanged,
            TimeOutChanged,
            CommentChanged;

        private void AttachToEvents()
        {
            slotNumCombobox.SelectedIndexChanged += OnslotNumComboboxSelectedIndexChanged;

            modeCombobox.SelectedIndexChanged +=
                delegate
                {
                    if (ModeChanged != null)
                        ModeChanged(this, null);
                };

            speedCombobox.SelectedIndexChanged +=
                delegate
                {
                    if (SpeedChanged != null)
                        SpeedChanged(this, null);
                };

            stopBitsCombobox.SelectedIndexChanged +=
                delegate
                {
                    if (StopBitsCountChanged != null)
                        StopBitsCountChanged(this, null);
                };

            parityCombobox.SelectedIndexChanged +=
                delegate
                {
                    if (ParityChanged != null)
                        ParityChanged(this, null);
                };

            dataBitsCombobox.SelectedIndexChanged +=
                delegate
                {
                    if (DataBitsChanged != null)
                        DataBitsChanged(this, null);
                };

            // The text boxes report on Validated, after focus leaves and validation passes, not on
            // every keystroke.
            timeoutTextBox.Validated +=
                delegate
                {
                    if (TimeOutChanged != null)
                        TimeOutChanged(this, null);
                };

            commentTextBox.Validated +=
                delegate
                {
                    if (CommentChanged != null)
                        CommentChanged(this, null);
                };

            protocolCombobox.SelectedIndexChanged += delegate
            {
                if (ProtocolChanged != null)
                    ProtocolChanged(this, null);
            };
        }

        /// <summary>
        /// A named handler is needed so ApplySlotSettings can remove it with -= and add it back; an
        /// anonymous delegate could not be removed that way.
        /// </summary>
        private void OnslotNumComboboxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (SlotNumberChanged != null)
                SlotNumberChanged(this, null);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Slave mode enables the timeout controls and offers every protocol except Raw. Any other
        /// mode disables them and removes ModbusRtu and ModbusAscii, and the protocol box is
        /// disabled.
        /// </summary>
        private void ApplyModeVisualChanges(Rs485Mode mode)
        {
            bool enabled = mode == Rs485Mode.Slave;
            timeoutLabel.Enabled = timeoutTextBox.Enabled = unitsLabel.Enabled = enabled;

            // The list is cleared and refilled on each call, so items removed for an earlier mode
            // come back.
            protocolCombobox.Items.Clear();
            protocolCombobox.FillComboBox<Rs485Protocol>();

            if (enabled)
                protocolCombobox.Items.Remove(Rs485Protocol.Raw);
            else
            {
                protocolCombobox.Items.Remove(Rs485Protocol.ModbusRtu);
                protocolCombobox.Items.Remove(Rs485Protocol.ModbusAscii);
            }
            // The first remaining item is selected, which replaces any earlier Protocol value;
            // Protocol therefore has to be set after Mode.
            protocolCombobox.SelectedIndex = 0;
            protocolCombobox.Enabled = enabled;
        }

        private void ApplyParityVisualChanges(ElreVio.InterfaceRs485.Rs485Parity parity)
        {
            // The current index is saved because clearing the list drops the selection.
            int stopBitsCountIndex = stopBitsCombobox.SelectedIndex;
            stopBitsCombobox.Items.Clear();
            stopBitsCombobox.FillComboBox<ElreVio.InterfaceRs485.Rs485StopBitsCount>();

            if (parity != ElreVio.InterfaceRs485.Rs485Parity.No)
            {
                // With any parity other than No, the two-stop-bit option is removed and the box is
                // locked on the first item.
                stopBitsCombobox.Items.Remove(ElreVio.InterfaceRs485.Rs485StopBitsCount.Bits_2);
                stopBitsCombobox.SelectedIndex = 0;
                stopBitsCombobox.Enabled = false;
            }
            else
            {
                // With no parity, the saved index is restored; the refilled list comes from the
                // same enum, so index 1 still points to the same option.
                stopBitsCombobox.SelectedIndex = stopBitsCountIndex;
                stopBitsCombobox.Enabled = true;
            }
        }

        #endregion
    }
}
