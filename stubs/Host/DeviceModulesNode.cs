// Stand-in for the IDE's project tree node of the device's extension modules: the modules' nodes are its
// children; its page lists the program diagram's elements of their inputs and outputs.
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace Host
{
    public sealed class DeviceModulesNode : INodeContainer
    {
        private readonly TreeNodeEx _treeNode;
        private readonly ListBox _elements = new ListBox();

        public DeviceModulesNode(DeviceModules modules)
        {
            _treeNode = new TreeNodeEx(this, new NCommand[0]) { Text = "Modules" };
            modules.Drawing.ViewsRefreshing += (sender, args) =>
            {
                _elements.Items.Clear();
                _elements.Items.AddRange(modules.Elements.Select(element => element.Title).ToArray<object>());
            };
        }

        public Control TopControl => null;

        public Control Content => _elements;

        public void UpdateTreeNodeText()
        {
        }

        public void UpdateModelFromParameters(out string errorString)
        {
            errorString = null;
        }

        public NTreeNode GetTreeNode() => _treeNode;

        public IModelInfo GetModelInfo() => null;

        public ValidationResult ValidateData() => ValidationResult.Success;
    }
}
