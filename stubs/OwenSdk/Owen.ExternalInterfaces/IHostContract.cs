// Stand-in for the IDE SDK's host contract of the visualization module: the project, its variables, the
// document tabs, the messages and the modified state; stubs/Host implements it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommandProcessor;
using Nevron.UI.WinForm.Controls;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces
{
    public interface IHostContract
    {
        string DevicePackageLocation { get; }

        IVariableDescriptor EmptyVariableDescriptor { get; }

        DeviceDescription GetDeviceDescription();

        /// <summary>The project's data the visualization reads (the device's button events).</summary>
        object GetSourceData();

        CommandManager GetCommandManager();

        IVariableSource GetVariableSource();

        IVariableDescriptor GetVariableDescriptor(Guid uniqueId);

        IVariableDescriptor AddVariable(IVariableDescriptor variable);

        string PackVariablesToString(IEnumerable<IVariableDescriptor> variables);

        Task<IEnumerable<IVariableDescriptor>> UnpackVariablesFromString(string packed);

        IModifiedEventHandler GetModifiedEventHandler();

        IEventHandler GetVariableEventHandler();

        BaseCommandProcessor CreateLogicCommandProcessor(ICommandProcessor visualizationContext);

        IEnumerable<NUIDocument> GetDocumentTabs();

        NUIDocument AddContainer(Control container, string title);

        void ActivateContainer(NUIDocument document);

        void RemoveContainer(NUIDocument document);

        void OnNameScreenChanged(string title, NUIDocument document);

        void SelectPropertyElement(object element);

        void SetTooltipElement(Control control, string text, string footer);

        void ResetTooltipElement();

        void SetModifiedProject();

        void UpdateUserProgram();

        DialogResult ShowMessage(string text, MessageBoxButtons buttons = MessageBoxButtons.OK, System.Drawing.Image image = null, IWin32Window owner = null, IHyperLinkProcessor hyperLinkProcessor = null);

        void ShowWarningToUser(string text);

        void ShowErrorMessageWithDetails(Exception exception, IWin32Window owner = null);
    }
}
