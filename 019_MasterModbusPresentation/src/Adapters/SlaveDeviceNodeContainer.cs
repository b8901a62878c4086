/*
 * Represents one slave device in the configuration tree and binds shared top and content controls
 * to that device's view models. Activation builds fresh view models from the factory and the
 * presenter. Deactivation resets the presenter and rebinds the top view to the result of
 * AsLastValid. Validation inspects whatever view models are currently bound, reporting a
 * device-level error before any error on the device content or its selected variable.
 */
using System;
using MasterModbus.Application;
using MasterModbus.Presentation.Properties;
using MVP;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General.Interfaces;

namespace MasterModbus.Presentation.Adapters;

#pragma warning disable CA1063

internal sealed class SlaveDeviceNodeContainer :
    INodeContainer,
    IDisposable,
    IActivatedView
{
    private readonly TreeNodeCollection _treeNodeRepository;
    private readonly ISlaveDevicesComponent _slaveDevicesComponent;
    private readonly IViewModelFactory<SlaveDeviceTopViewModel> _viewModelFactory;
    private readonly SlaveDevicePresenter _slaveDevicePresenter;

    /// <summary>
    /// Key used for every lookup: the tree node, the model info, the device name and both view
    /// models.
    /// </summary>
    public Guid DeviceUniqueId { get; }

    public SlaveDeviceNodeContainer(Guid deviceUniqueId, TreeNodeCollection treeNodeRepository, ISlaveDevicesComponent slaveDevicesService, IViewModelFactory<SlaveDeviceTopViewModel> viewModelFactory, SlaveDevicePresenter slaveDevicePresenter)
    {
        DeviceUniqueId = deviceUniqueId;
        _treeNodeRepository = treeNodeRepository;
        _slaveDevicesComponent = slaveDevicesService;
        _viewModelFactory = viewModelFactory;
        _slaveDevicePresenter = slaveDevicePresenter;
    }

    public System.Windows.Forms.Control TopControl { get; set; }
    public System.Windows.Forms.Control Content { get; set; }

    /// <summary>
    /// The node is looked up by device id on each call, not cached.
    /// </summary>
    public Nevron.UI.WinForm.Controls.NTreeNode GetTreeNode() =>
        _treeNodeRepository.GetBySlaveDeviceUniqueId(DeviceUniqueId);

    public IModelInfo GetModelInfo() =>
        _slaveDevicesComponent.GetModelInfoByUniqueId(DeviceUniqueId);

    public ValidationResult ValidateData()
    {
        // The top view is checked first, so a device error wins over a variable error. A null,
        // empty or whitespace error counts as valid.
        if (TopControl is IBindableView<SlaveDeviceTopViewModel> { DeviceViewModel: { Error: { } error } viewModel } &&
            !String.IsNullOrWhiteSpace(error))
        {
            return new(String.Format(Resources.DeviceHasInvalidParameters, viewModel.DeviceName));
        }

        if (Content is IBindableView<SlaveDeviceViewModel> { DeviceViewModel: not null } contentView)
        {
            var content = contentView.DeviceViewModel;
            // A device-content error is also reported as a variable failure named after the
            // selected variable.
            if (!String.IsNullOrWhiteSpace(content.Error) || !String.IsNullOrWhiteSpace(content.SelectedVariable.Error))
            {
                // Besides the message, the result carries the selected variable's id and its
                // device's id.
                return new VariableValidatingResult(String.Format(Resources.VariableHasInvalidParameters, content.SelectedVariable.Name),
                    content.SelectedVariable.VariableUniqueId,
                    content.SelectedVariable.DeviceUniqueId);
            }
        }

        return ValidationResult.Success;
    }

    /// <summary>
    /// The top and content controls are shared by all devices of the master, so they stay; the master's
    /// own container disposes them.
    /// </summary>
    public void Dispose()
    {
        TopControl = null;
        Content = null;
    }

    public void UpdateTreeNodeText() => GetTreeNode().Text = _slaveDevicesComponent.GetDeviceName(DeviceUniqueId);

    /// <summary>
    /// A slave device has no device parameters.
    /// </summary>
    public void UpdateModelFromParameters(out string errorString) => errorString = string.Empty;

    public void OnActivatedView()
    {
        if (TopControl is IBindableView<SlaveDeviceTopViewModel> topView)
        {
            topView.SetDeviceViewModel(_viewModelFactory.ByDeviceUniqueId(DeviceUniqueId));
        }

        if (Content is IBindableView<SlaveDeviceViewModel> contentView)
        {
            // Each activation builds a new content view model from the presenter instead of
            // reusing the previous one.
            contentView.SetDeviceViewModel(_slaveDevicePresenter.CreateSlaveDeviceViewModel(DeviceUniqueId));
        }
    }

    public void OnDeactivatedView()
    {
        // The presenter is reset first; then the top view is rebound only if it is a bindable top
        // view.
        _slaveDevicePresenter.ResetDeviceViewModel();
        if (TopControl is IBindableView<SlaveDeviceTopViewModel> topView)
        {
            topView.SetDeviceViewModel(topView.DeviceViewModel.AsLastValid());
        }
    }
}
