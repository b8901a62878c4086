using System;
using System.Collections.Generic;
using CommandProcessor;
using MasterModbus.Presentation.Adapters;
using MasterModbus.Presentation.Properties;
using Nevron.UI.WinForm.Controls;

namespace MasterModbus.Presentation;

/// <summary>
/// The tool bar commands of the variable table: add a variable to the device shown, remove the selected
/// one.
/// </summary>
internal sealed class ToolbarCommandFactory
{
    /// <summary>
    /// The commands ask nothing of the host, so its command processor is not kept.
    /// </summary>
    public ToolbarCommandFactory(ICommandProcessor commandProcessor)
    {
    }

    public IEnumerable<NCommand> CreateVariableCommands(SlaveDevicePresenter presenter)
    {
        var add = new NCommand(new NCommandProperties { Text = Resources.AddVariableCommandText });
        add.Click += (_, _) => presenter.AddNewVariableToDevice(presenter.SelectedDeviceViewModel);
        var remove = new NCommand(new NCommandProperties { Text = Resources.RemoveVariableCommandText });
        remove.Click += (_, _) =>
        {
            // With no variable selected there is nothing to remove.
            if (presenter.SelectedDeviceViewModel.SelectedVariableOfTable.VariableUId != Guid.Empty)
            {
                presenter.RemoveSelectedVariableFromDevice();
            }
        };

        return new[] { add, remove };
    }
}
