using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using MasterModbus.Application;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Domain;
using MasterModbus.Domain.Exceptions;
using MasterModbus.Presentation.Properties;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// The settings panel of one slave device. Each setting entered goes to the device at once; one that the
/// device refuses stays shown as entered, with the reason as its error, and the device keeps its value.
/// </summary>
public sealed class SlaveDeviceTopViewModel : ViewModelBase
{
    private const int MaxDeviceNameLength = 255;
    private const int MinAttemptCount = 1;
    private const int MaxAttemptCount = 10;
    private const int MinResponseTimeout = 10;
    private const int MaxResponseTimeout = 60000;

    private readonly Guid _deviceUniqueId;
    private readonly ISlaveDevicesComponent _devices;
    private readonly TreeNodeCollection _treeNodes;
    private readonly IGetInterfaceService _getInterface;

    internal SlaveDeviceTopViewModel(Guid deviceUniqueId, ISlaveDevicesComponent devices, TreeNodeCollection treeNodes,
        IGetInterfaceService getInterface)
    {
        _deviceUniqueId = deviceUniqueId;
        _devices = devices;
        _treeNodes = treeNodes;
        _getInterface = getInterface;
        // The list is read once, so links added later are not offered until a new panel is made.
        // Keys and Values share indexes.
        var interfaces = getInterface.GetAllInterfaces().ToArray();
        InterfaceItems = (interfaces, interfaces.Select(item => item.DisplayName).ToArray());
        // Set, not Change: loading shows the stored values without writing them back and without
        // raising errors.
        Set(devices.GetDeviceName(deviceUniqueId), nameof(DeviceName));
        // -1 when the device's link is not in the list; Change ignores -1, so no choice is sent.
        Set(Array.FindIndex(interfaces, item => item.Name == devices.GetInterfaceName(deviceUniqueId)), nameof(InterfacesSelectedIndex));
        // Protocols depends on the device's link kind, so this is read after the link; -1 if the
        // stored protocol is not allowed for it.
        Set(Protocols.IndexOf(devices.GetProtocol(deviceUniqueId)), nameof(ProtocolSelectedIndex));
        Set(devices.GetIpAddress(deviceUniqueId).ToString(), nameof(IpAddress));
        Set(devices.GetPort(deviceUniqueId).ToString(CultureInfo.CurrentCulture), nameof(Port));
        Set(devices.GetAddress(deviceUniqueId).ToString(CultureInfo.CurrentCulture), nameof(Address));
        Set(devices.GetAttemptCount(deviceUniqueId).ToString(CultureInfo.CurrentCulture), nameof(AttemptCount));
        Set(devices.GetResponseTimeout(deviceUniqueId).ToString(CultureInfo.CurrentCulture), nameof(ResponseTimeout));
        Set(devices.GetComment(deviceUniqueId), nameof(Comment));
        Set(devices.GetElderRegisterForward(deviceUniqueId), nameof(IsElderRegisterForward));
        Set(devices.GetElderByteForward(deviceUniqueId), nameof(IsElderByteForward));
    }

    /// <summary>
    /// The links of the device (Keys) and their names as the interface list shows them (Values).
    /// </summary>
    public (InterfaceDescriptionData[] Keys, string[] Values) InterfaceItems { get; }

    public string DeviceName
    {
        get => Get<string>();
        set => Change(value, () =>
        {
            // A name of spaces only is refused as well as an empty one.
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new InvalidOperationException(Resources.DeviceNameEmptyOrWhitespace);
            }

            if (value.Length > MaxDeviceNameLength)
            {
                throw new InvalidOperationException(Resources.DeviceNameLength);
            }

            _devices.SetDeviceName(value, _deviceUniqueId);
            // The tree node is renamed only after the device has taken the name; a refused name
            // leaves the node as it was.
            _treeNodes.GetBySlaveDeviceUniqueId(_deviceUniqueId).Text = value;
        });
    }

    /// <summary>
    /// Moves the device to the chosen link; its protocol follows the link's kind.
    /// </summary>
    public int InterfacesSelectedIndex
    {
        get => Get<int>();
        set => Change(value, () =>
        {
            var item = InterfaceItems.Keys[value];
            // The stored address, IP address and port are sent, not the entries shown, so a
            // refused entry in another field is not passed to the new link.
            _devices.SetInterfaceName(item.Name, item.DisplayName, item.InterfaceType, StoredAddress, StoredIpAddress, StoredPort, _deviceUniqueId);
            // The protocol allowed depends on the new link: moving to Ethernet forces TcpIp, and a
            // serial link replaces TcpIp with Rtu.
            if (!Protocols.Contains(_devices.GetProtocol(_deviceUniqueId)))
            {
                _devices.SetProtocol(Protocols[0], _deviceUniqueId);
            }

            // Set, not Change, so the index follows the device without writing the protocol again.
            Set(Protocols.IndexOf(_devices.GetProtocol(_deviceUniqueId)), nameof(ProtocolSelectedIndex));
            // An empty name reports every property, so the protocol list and the Ethernet fields
            // follow the new link.
            OnPropertyChanged(string.Empty);
        });
    }

    /// <summary>
    /// Same order as Protocols, so an index into this list is an index into that one.
    /// </summary>
    public List<string> ProtocolItems => Protocols.Select(protocol => protocol switch
    {
        ModbusProtocol.Rtu => Resources.Rtu,
        ModbusProtocol.Ascii => Resources.Ascii,
        _ => Resources.TcpIp
    }).ToList();

    public int ProtocolSelectedIndex
    {
        get => Get<int>();
        set => Change(value, () => _devices.SetProtocol(Protocols[value], _deviceUniqueId));
    }

    public string IpAddress
    {
        get => Get<string>();
        set => Change(value, () => _devices.SetIpAddress(value, InterfaceName, InterfaceType, StoredAddress, StoredPort, _deviceUniqueId));
    }

    public string Port
    {
        get => Get<string>();
        set => Change(value, () =>
        {
            // NumberStyles.None refuses signs, spaces and separators, so "-1" and " 80" fail.
            // Parsing to uint and capping at 65535 allows 0..65535.
            if (!uint.TryParse(value, NumberStyles.None, CultureInfo.CurrentCulture, out var port) || port > ushort.MaxValue)
            {
                throw new InvalidOperationException(string.Format(Resources.PortRange, 0, ushort.MaxValue));
            }

            _devices.SetPort(value, InterfaceName, InterfaceType, StoredAddress, StoredIpAddress, _deviceUniqueId);
        });
    }

    public string Address
    {
        get => Get<string>();
        set => Change(value, () => _devices.SetAddress(value, InterfaceType, InterfaceName, StoredIpAddress, StoredPort, _deviceUniqueId));
    }

    public string AttemptCount
    {
        get => Get<string>();
        set => Change(value, () => _devices.SetAttemptCount(
            ParseInRange(value, MinAttemptCount, MaxAttemptCount, Resources.AttemptCountRange), _deviceUniqueId));
    }

    /// <summary>
    /// Milliseconds.
    /// </summary>
    public string ResponseTimeout
    {
        get => Get<string>();
        set => Change(value, () => _devices.SetResponseTimeout(
            ParseInRange(value, MinResponseTimeout, MaxResponseTimeout, Resources.ResponseTimeoutRange), _deviceUniqueId));
    }

    public string Comment
    {
        get => Get<string>();
        set => Change(value, () => _devices.SetComment(value ?? string.Empty, _deviceUniqueId));
    }

    public bool IsElderRegisterForward
    {
        get => Get<bool>();
        set => Change(value, () => _devices.SetElderRegisterForward(value, _deviceUniqueId));
    }

    public bool IsElderByteForward
    {
        get => Get<bool>();
        set => Change(value, () => _devices.SetElderByteForward(value, _deviceUniqueId));
    }

    public bool AreEthernetItemsVisible => InterfaceType == InterfaceType.Ethernet;

    // The four bytes of a two-register value in the order they travel: the colour tells the register
    // (the elder one dark), the text the byte's rank in the value (4 is the highest).
    public Color Byte1Color => ByteColor(0);

    public Color Byte2Color => ByteColor(1);

    public Color Byte3Color => ByteColor(2);

    public Color Byte4Color => ByteColor(3);

    public string Byte1Text => ByteText(0);

    public string Byte2Text => ByteText(1);

    public string Byte3Text => ByteText(2);

    public string Byte4Text => ByteText(3);

    /// <summary>
    /// The panel of the device as stored, without the refused entries and their errors.
    /// </summary>
    public SlaveDeviceTopViewModel AsLastValid() => new(_deviceUniqueId, _devices, _treeNodes, _getInterface);

    private string InterfaceName => _devices.GetInterfaceName(_deviceUniqueId);

    private InterfaceType InterfaceType => _devices.GetInterfaceType(_deviceUniqueId);

    /// <summary>
    /// The device's stored values, not the ones shown, so a refused entry in one field never
    /// travels with a change to another.
    /// </summary>
    private string StoredAddress => _devices.GetAddress(_deviceUniqueId).ToString(CultureInfo.CurrentCulture);

    private string StoredIpAddress => _devices.GetIpAddress(_deviceUniqueId).ToString();

    private string StoredPort => _devices.GetPort(_deviceUniqueId).ToString(CultureInfo.CurrentCulture);

    /// <summary>
    /// Built on each call from the current link. Ethernet allows only TcpIp; any other link allows
    /// Rtu, then Ascii, and index 0 is the default.
    /// </summary>
    private List<ModbusProtocol> Protocols => InterfaceType == InterfaceType.Ethernet
        ? new List<ModbusProtocol> { ModbusProtocol.TcpIp }
        : new List<ModbusProtocol> { ModbusProtocol.Rtu, ModbusProtocol.Ascii };

    private Color ByteColor(int position) =>
        IsElderRegister(position) ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;

    /// <summary>
    /// The rank is 3 or 4 in the elder register and 1 or 2 in the other, plus 1 for the first-sent
    /// byte when elder bytes go first. With both flags true the four texts are 4 3 2 1; with both
    /// false they are 1 2 3 4.
    /// </summary>
    private string ByteText(int position) =>
        ((IsElderRegister(position) ? 3 : 1) + ((position % 2 == 0) == IsElderByteForward ? 1 : 0)).ToString(CultureInfo.CurrentCulture);

    /// <summary>
    /// Positions 0 and 1 are the first register sent; they belong to the elder register when elder
    /// registers go first.
    /// </summary>
    private bool IsElderRegister(int position) => (position < 2) == IsElderRegisterForward;

    private static int ParseInRange(string text, int minimum, int maximum, string message)
    {
        // NumberStyles.Integer allows surrounding spaces and a sign. Both limits are inclusive, so
        // 1 and 10 are valid attempt counts. The message takes the minimum as {0} and the maximum
        // as {1}.
        if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var value) || value < minimum || value > maximum)
        {
            throw new InvalidOperationException(string.Format(message, minimum, maximum));
        }

        return value;
    }

    /// <summary>
    /// Shows the value entered and hands it to the device; the device's refusal becomes the error of the
    /// setting. A list cleared while the panel changes device sends no choice (-1), which is ignored.
    /// </summary>
    private void Change<T>(T value, Action change, [CallerMemberName] string propertyName = null)
    {
        // -1 can only match an int setting. A value equal to the one shown is skipped only when it
        // has no error, so entering a refused value again retries it.
        if (value is -1 || (Equals(Get<T>(propertyName), value) && this[propertyName].Length == 0))
        {
            return;
        }

        // The entry is shown before it is sent, so a refused entry stays on screen with its error.
        Set(value, propertyName);
        try
        {
            change();
            RemoveErrorMessage(propertyName);
        }
        catch (InterfaceBusyException)
        {
            // A busy link is reported with its own text, not the exception's message.
            SetErrorMessage(propertyName, Resources.InterfaceBusy);
        }
        catch (Exception error)
        {
            SetErrorMessage(propertyName, error.Message);
        }

        // One setting can change others (link kind, byte texts, visibility), so every property is
        // reported.
        OnPropertyChanged(string.Empty);
    }
}
