// Stand-in for the IDE SDK's node container: a project tree node with its view, as the modules implement it.
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Owen.ExternalInterfaces
{
    public interface INodeContainer
    {
        Control TopControl { get; }

        Control Content { get; }

        void UpdateTreeNodeText();

        void UpdateModelFromParameters(out string errorString);

        NTreeNode GetTreeNode();

        IModelInfo GetModelInfo();

        ValidationResult ValidateData();
    }
}
