// Stand-in for the IDE SDK's grid column of linked variables: it hands each row's editor its presenter.
using System.Windows.Forms;

namespace Owen.ExternalInterfaces
{
    public class VariableDescriptorColumn : DataGridViewColumn
    {
        private readonly ILabelButtonEditingPresenterFactory _presenterFactory;

        public VariableDescriptorColumn(ILabelButtonEditingPresenterFactory presenterFactory)
        {
            _presenterFactory = presenterFactory;
        }

        public void InitializeEditingControl(LabelButtonEditingControl editingControl, object dataBoundItem)
        {
            editingControl.Presenter = _presenterFactory.Create(dataBoundItem);
        }
    }
}
