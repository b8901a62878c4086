/*
 * Binds one RS-485 device model to its editing view and carries out the device's commands. Text
 * properties pass each entered value through a validator registered in the constructor. A valid
 * value is written to the model; an invalid one is kept as raw text for display. The validator
 * chain and the free-address lookup both draw on GetNetworkDescriptions, whose storage ranges
 * depend on the device mode. Adding, replicating and removing variables go through the host's
 * variable collection controller and mark the model as modified. _variableNumbers tracks the
 * numeric suffixes of default-named variables so that new variables get unused numbers.
 */
using ElreVio.InterfaceRs485.Adapters;
using ElreVio.InterfaceRs485.Application;
using ElreVio.InterfaceRs485.Models;
using ElreVio.InterfaceRs485.Properties;
using ElreVio.InterfaceRs485.Views;
using MVP;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Validators;
using Owen.General;
using Owen.ProgrammableRelay;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ExternalResources = Owen.ExternalInterfaces.Properties.Resources;

namespace ElreVio.InterfaceRs485.Presenters
{
    public sealed class Rs485DevicePresenter : BaseViewModelWithValidation, IServiceProvider
    {
        /// <summary>
        /// Position labels returned by the TextRegisterByte properties.
        /// </summary>
        private const string Num1 = "1";
        private const string Num2 = "2";
        private const string Num3 = "3";
        private const string Num4 = "4";

        private readonly BaseRs485DeviceModel _model;
        private readonly ValidatorChainBaseProxy _validatorChainProxy;
        private readonly IModuleInterfaceHost _moduleInterfaceHost;
        /// <summary>
        /// Numbers read from variable names built from the default variable name; AddVariable takes
        /// a free one and RemoveVariable releases it.
        /// </summary>
        private readonly List<uint> _variableNumbers;
        internal ValidatorChainBaseProxy ValidatorChainProxy => _validatorChainProxy;

        //Свойства для связывания с элементами представления

        public string TextRegisterByte1
        {
            // The four TextRegisterByte properties form one table: register order swaps the pairs
            // 1-2 and 3-4, and byte order swaps within each pair. With neither flag set the slots
            // read 1,2,3,4; with only IsElderByteForward they read 2,1,4,3; with only
            // IsElderRegForward 3,4,1,2; with both 4,3,2,1.
            get
            {
                var e = _model.IsElderByteForward;
                if (_model.IsElderRegForward)
                {
                    return e ? Num4 : Num3;
                }
                return e ? Num2 : Num1;
            }
        }
        public string TextRegisterByte2
        {
            get
            {
                var e = _model.IsElderByteForward;
                if (_model.IsElderRegForward)
                {
                    return e ? Num3 : Num4;
                }
                return e ? Num1 : Num2;
            }
        }
        public string TextRegisterByte3
        {
            get
            {
                var e = _model.IsElderByteForward;
                if (_model.IsElderRegForward)
                {
                    return e ? Num2 : Num1;
                }
                return e ? Num4 : Num3;
            }
        }
        public string TextRegisterByte4
        {
            get
            {
                var e = _model.IsElderByteForward;
                if (_model.IsElderRegForward)
                {
                    return e ? Num1 : Num2;
                }
                return e ? Num3 : Num4;
            }
        }


        /// <summary>
        /// Slots 1 and 2 are drawn in ActiveCaption and slots 3 and 4 in InactiveCaption, and
        /// IsElderRegForward swaps the two pairs, matching the label swap above.
        /// </summary>
        public Color ColorRegisterByte1 => _model.IsElderRegForward ? SystemColors.InactiveCaption : SystemColors.ActiveCaption;
        public Color ColorRegisterByte2 => _model.IsElderRegForward ? SystemColors.InactiveCaption : SystemColors.ActiveCaption;
        public Color ColorRegisterByte3 => _model.IsElderRegForward ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
        public Color ColorRegisterByte4 => _model.IsElderRegForward ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;

        /// <summary>
        /// Shows the EmptyVariable text while no descriptor is set.
        /// </summary>
        public string StatusVariableDescriptor =>
            _model.StatusVariableDescriptor?.ToString() ?? ExternalResources.EmptyVariable;

        public string EnablePollingVariableDescriptor =>
            _model.EnablePollingVariableDescriptor?.ToString() ?? ExternalResources.EmptyVariable;

        public string Comment
        {
            get { return _model.Comment; }
            set
            {
                _model.Comment = value;
                OnPropertyChanged(() => Comment);
            }
        }

        private string _pollingAsString;
        public string Attemps
        {
            get
            {
                // While the error indexer holds a message for this property, the text last entered
                // is shown instead of the model value, so an invalid entry stays visible for
                // correction.
                if (!string.IsNullOrEmpty(this[GetPropertyName(() => Attemps)]))
                    return _attempsAsString;

                return _model.Attempts.ToString(CultureInfo.CurrentCulture);
            }
            set
            {
                var e = GetPropertyName(() => Attemps);
                // The model changes only after the validator accepts the text, so uint.Parse runs
                // on accepted input only; the raw text is stored and the change raised in both
                // cases.
                if (Validate(value, e))
                    _model.Attempts = uint.Parse(value);

                _attempsAsString = value;
                OnPropertyChanged(e);
            }
        }
        private string _timeoutAsString;
        public string TimeOut
        {
            get
            {
                // Same scheme as Attemps: raw text while an error stands, otherwise the model's
                // timeout formatted in the current culture.
                if (!string.IsNullOrEmpty(this[GetPropertyName(() => TimeOut)]))
                    return _timeoutAsString;

                return _model.TimeOut.ToString(CultureInfo.CurrentCulture);
            }
            set
            {
                var e = GetPropertyName(() => TimeOut);
                if (Validate(value, e))
                    _model.TimeOut = uint.Parse(value);

                _timeoutAsString = value;
                OnPropertyChanged(e);
            }
        }
        public string Polling
        {
            get
            {
                if (!string.IsNullOrEmpty(this[GetPropertyName(() => Polling)]))
                    return _pollingAsString;

                return _model.Polling.ToString(CultureInfo.CurrentCulture);
            }
            set
            {
                var e = GetPropertyName(() => Polling);
                // An invalid entry leaves _model.Polling at its last valid value.
                if (Validate(value, e))
                    _model.Polling = uint.Parse(value);

                _pollingAsString = value;
                OnPropertyChanged(e);
            }
        }

        /// <summary>
        /// Raw texts last typed into NameDevice, Address and Attemps, returned only while their
        /// property has a validation error.
        /// </summary>
        private string _nameDevice;
        private string _addressAsString;
        private string _attempsAsString;

        public string Address
        {
            get
            {
                if (!string.IsNullOrEmpty(this[GetPropertyName(() => Address)]))
                    return _addressAsString;

                return _model.Address.ToString(CultureInfo.CurrentCulture);
            }
            set
            {
                var e = GetPropertyName(() => Address);
                // OnAddressValidate hands the device model to the chain along with the new value.
                if (Validate(value, e))
                    _model.Address = uint.Parse(value);

                _addressAsString = value;
                OnPropertyChanged(e);
            }
        }

        public bool IsElderRegForward
        {
            get { return _model.IsElderRegForward; }
            set
            {
                // Returning on an unchanged value keeps the view from getting a change notice for
                // nothing.
                if(_model.IsElderRegForward == value)
                    return;

                _model.IsElderRegForward = value;
                OnPropertyChanged(() => IsElderRegForward);
            }
        }

        public bool IsElderByteForward
        {
            get { return _model.IsElderByteForward; }
            set
            {
                if (_model.IsElderByteForward == value)
                    return;

                _model.IsElderByteForward = value;
                OnPropertyChanged(() => IsElderByteForward);
            }
        }

        internal Rs485Mode Mode => _model.Mode;

        internal IModelInfo Model => _model;

        /// <summary>
        /// For a device named Pump at address 5 the title reads "Pump, 5";
        /// UpdateModelFromParameters raises its change.
        /// </summary>
        public string Title => $"{_model.Name}, {_model.Address}";

        public string NameDevice
        {
            get
            {
                if (!string.IsNullOrEmpty(this[GetPropertyName(() => NameDevice)]))
                    return _nameDevice;

                return _model.Name;
            }
            set
            {
                var e = GetPropertyName(() => NameDevice);
                // Unlike the numeric properties, a valid name is stored as typed, without parsing.
                if (Validate(value, e))
                    _model.Name = value;

                _nameDevice = value;
                OnPropertyChanged(e);
            }
        }


        internal Rs485DevicePresenter(BaseRs485DeviceModel model, IModuleInterfaceHost moduleInterfaceHost)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _moduleInterfaceHost = moduleInterfaceHost ?? throw new ArgumentNullException(nameof(moduleInterfaceHost));
            // The chain is built once, from the network descriptions of the mode the model has
            // now.
            _validatorChainProxy = new ValidatorChainProxy(GetNetworkDescriptions());
            // Seeds the used numbers from the variables the device already has.
            _variableNumbers = new List<uint>(GetVariableNumbers(model.GetDeviceVariables()));

            // Validators are keyed by property name, the same name each setter passes to Validate.
            AddValidator(GetPropertyName(() => NameDevice), OnNameValidate);
            AddValidator(GetPropertyName(() => Address), OnAddressValidate);
            AddValidator(GetPropertyName(() => Polling), OnPollingValidate);
            AddValidator(GetPropertyName(() => TimeOut), OnTimeOutValidate);
            AddValidator(GetPropertyName(() => Attemps), OnAttemptsValidate);
        }

        private static IEnumerable<uint> GetVariableNumbers(IEnumerable<IRs485VariableInfo> variableModes)
        {
            // A name counts only when it contains the default variable name and the text after its
            // first occurrence parses as a uint. With default name D, the names "D12" and "xD12"
            // yield 12, while "D", "D12a" and names without D yield nothing.
            foreach (var item in variableModes
                .Where(item => !string.IsNullOrEmpty(item.Name))
                .Select(item => new { item, find = item.Name.IndexOf(ExternalResources.VariableDefaultName, StringComparison.InvariantCulture) })
                .Where(e => e.find >= 0)
                .Select(e => e.item.Name.Substring(e.find + ExternalResources.VariableDefaultName.Length)))
            {
                if (uint.TryParse(item, out var res))
                    yield return res;
            }
        }


        /// <summary>
        /// A new repository is made for each call, so the serialized template is this model's copy
        /// only. The steps run in order: pick a file, copy the model, serialize it, write it. An
        /// OperationCanceledException from any step ends the command without a message; any other
        /// exception is shown to the user.
        /// </summary>
        internal async void OnSaveAsTemplateCommand(IShowSaveFileDialog showSaveFileDialog, IWriteDataToFileService writeDataToFileService)
        {
            var templateRepo = new DeviceTemplateRepository();
            var service = new SaveDeviceTemplateService(templateRepo);
            try
            {
                // The filter uses the file dialog's description-then-pattern form, limiting
                // choices to .dvtpe files.
                var nameFile = showSaveFileDialog.Show(Properties.Resources.DeviceTemplates + " (*.dvtpe)|*.dvtpe", Properties.Resources.DeviceTemplateSave);
                service.Save(_model);
                var data = templateRepo.SerializeByUniqueId(_model.UniqueId);
                await writeDataToFileService.Write(data, nameFile);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exception)
            {
                _moduleInterfaceHost.ShowMessage(exception.Message, MessageBoxButtons.OK, OwenSystemImages.Exclamation, null, null);
            }
        }

        internal Rs485VariablePresenter CreateVariablePresenter(VariableViewModel variableViewModel)
        {
            // Slave devices do not offer DiscreteOutput, and devices without float support do not
            // offer Float. Each remaining VariableType maps to the Item1 value paired with it.
            bool isSlaveMode = _model.Mode == Rs485Mode.Slave;
            bool canFloat = _moduleInterfaceHost.GetDeviceDescription().CanFloat;
            var result = ExtensionMethods.GetValuesFromEnum<VariableType>()
                .Where(item => (!isSlaveMode || item.Item2 != VariableType.DiscreteOutput) && (canFloat || item.Item2 != VariableType.Float))
                .ToDictionary(key => key.Item2, element => element.Item1);
            return new Rs485VariablePresenter(result, _moduleInterfaceHost) { ViewModel = variableViewModel };


        }



        private ValidationResult OnAddressValidate(object newAddress)
        {
            // Each validator queries the chain's device validator with a request naming one
            // parameter. The callback captures the chain's message, so a failed check returns it
            // with the result.
            var validatorChain = _validatorChainProxy.GetDeviceValidator();
            string error = null;
            if (!validatorChain.IsValid(newAddress, _model, new Rs485Request(Rs485ValidatingParameter.Address), s => { error = s; }))
                return new ValidationResult(false, error);

            return new ValidationResult(true, null);
        }

        private ValidationResult OnNameValidate(object newName)
        {
            var validatorChain = _validatorChainProxy.GetDeviceValidator();
            string error = null;
            if (!validatorChain.IsValid(newName, _model, new Rs485Request(Rs485ValidatingParameter.Name), s => { error = s; }))
                return new ValidationResult(false, error);

            return ValidationResult.Success;
        }

        private ValidationResult OnPollingValidate(object newPolling)
        {
            var validatorChain = _validatorChainProxy.GetDeviceValidator();
            string error = null;
            if (!validatorChain.IsValid(newPolling, _model, new Rs485Request(Rs485ValidatingParameter.Polling), s => { error = s; }))
                return new ValidationResult(false, error);

            return ValidationResult.Success;
        }

        private ValidationResult OnTimeOutValidate(object newTimeout)
        {
            var validatorChain = _validatorChainProxy.GetDeviceValidator();
            string error = null;
            if (!validatorChain.IsValid(newTimeout, _model, new Rs485Request(Rs485ValidatingParameter.Timeout), s => { error = s; }))
                return new ValidationResult(false, error);

            return ValidationResult.Success;
        }

        private ValidationResult OnAttemptsValidate(object newAttempts)
        {
            var validatorChain = _validatorChainProxy.GetDeviceValidator();
            string error = null;
            if (!validatorChain.IsValid(newAttempts, _model, new Rs485Request(Rs485ValidatingParameter.Attempts), s => { error = s; }))
                return new ValidationResult(false, error);

            return ValidationResult.Success;
        }


        internal void SelectPollingVariable()
        {
            // Only variables of the type the model takes can be chosen; a cancelled choice returns
            // null, and the descriptor already stored is kept.
            IVariableDescriptor descriptor = _moduleInterfaceHost.SelectVariableDescriptor(Enumerable.Repeat(_model.EnablePollingVariableType, 1), null);

            if (descriptor == null)
                return;

            _model.EnablePollingVariableDescriptor = descriptor;
            OnPropertyChanged(() => EnablePollingVariableDescriptor);


        }

        internal void SelectStatusVariable()
        {
            // Same flow as SelectPollingVariable, offering only the model's status variable type.
            var descriptor = _moduleInterfaceHost.SelectVariableDescriptor(Enumerable.Repeat(_model.StatusVariableType, 1), null);

            if (descriptor == null)
                return;

            _model.StatusVariableDescriptor = descriptor;
            OnPropertyChanged(() => StatusVariableDescriptor);
        }

        internal Rs485VariableModel AddVariable()
        {
            // The new variable's type depends on the mode, and the free address is looked up for
            // that type.
            var mode = _model.Mode == Rs485Mode.Slave ? VariableType.AnalogOutput : VariableType.DiscreteOutput;

            // The free number is recorded with Add only after an address is found, so a failed
            // lookup leaves _variableNumbers unchanged.
            _variableNumbers.GetFreeIndex(out var freeIndex, uint.MaxValue, 1);

            // On failure the user is told the address range is exhausted and null is returned
            // without touching the model.
            if (!_moduleInterfaceHost.GetFreeModbusAddress(_model, mode, GetNetworkDescriptions(), out var addrReg,
                out var addrBit))
            {
                _moduleInterfaceHost.ShowMessage(ExternalResources.AddressRangeExhaused, MessageBoxButtons.OK, OwenSystemImages.Exclamation, null, null);
                return null;
            }

            string baseName = ExternalResources.VariableDefaultName;
            var model = new Rs485VariableModel(mode, _model)
                    {Name = baseName + freeIndex, Register = addrReg, Bit = addrBit};

            _moduleInterfaceHost.GetVariableCollectionController().AddVariableDescriptorFromModel(_model, model, _moduleInterfaceHost);
            _variableNumbers.Add(freeIndex);
            _model.IsModified = true;
            return model;
        }

        private IEnumerable<StorageDescription> GetNetworkDescriptions()
        {
            // Master mode uses one storage range from register 0 with 65536 registers
            // (ushort.MaxValue + 1), covering 0 to 65535. Other modes use the device
            // architecture's descriptions.
            if (_model.Mode == Rs485Mode.Master)
                return new[]
                {
                    new StorageDescription(new[] { new AddressOutside { AddressRegister = "0", Count = ushort.MaxValue + 1 } })
                };

            var deviceDescription = _moduleInterfaceHost.GetDeviceDescription();
            var architectureParameters = deviceDescription.Architecture;
            return architectureParameters.GetNetworkDescriptions();
        }

        internal void ReplicateVariable(Rs485VariableModel replModel, IWin32Window owner)
        {
            // A null variable stops replication with an exception before any dialog is shown.
            if (replModel == null)
                throw new InvalidOperationException(Properties.Resources.String2);
            using (var form = new ReplicateForm(replModel))
            {
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return;

                string baseName = form.BaseVariableName;
                uint startNumber = form.StartNumber, qty = form.Quantity, step = form.Step;

                // Names from startNumber through startNumber + qty - 1 are checked before anything
                // is added, so a clash adds no variable and leaves IsModified alone.
                if (CheckNameMatches(qty, startNumber, baseName))
                {
                    _moduleInterfaceHost.ShowMessage(Resources.VariableNameExists, MessageBoxButtons.OK, OwenSystemImages.Exclamation, null, null);
                    return;
                }


                var controller = _moduleInterfaceHost.GetVariableCollectionController();
                // ToArray builds and validates every clone before the first is added to the
                // controller.
                foreach (var newVariableRemodel in GetCloneVariableModels(replModel, qty, startNumber, baseName, step)
                    .ToArray())
                    controller.AddVariableDescriptorFromModel(_model, newVariableRemodel, _moduleInterfaceHost);
            }


            // Reached only when the dialog was accepted and no name clashed, even if no clone
            // passed validation.
            _model.IsModified = true;
        }

        internal IEnumerable<VariableViewModelOfTable> GetViewModelsWithError(IEnumerable<VariableViewModelOfTable> viewModels)
        {
            // Lazy: a view model is yielded when its register or its bit fails the variable
            // validator. No callback is given, so messages are not collected.
            var validatorChain = ValidatorChainProxy.GetVariableValidator();
            var addrReqest = new Rs485Request(Rs485ValidatingParameter.AddressRegister);
            var bitRequest = new Rs485Request(Rs485ValidatingParameter.BitInRegister);
            foreach (var viewModel in viewModels)
            {
                var variableModel = viewModel.VariableModel;
                if (!validatorChain.IsValid(variableModel.Register, variableModel, addrReqest, null) ||
                    !validatorChain.IsValid(variableModel.Bit, variableModel, bitRequest, null))
                    yield return viewModel;
            }
        }

        /// <summary>
        /// Clone offsets are counted from the source, not from the previous clone: try i moves by
        /// step * (i + 1). i counts offsets tried and registerNumber counts clones made, so names
        /// run startNumber, startNumber + 1 and on, without gaps when an address is skipped.
        /// </summary>
        private IEnumerable<IRs485VariableInfo> GetCloneVariableModels(IRs485VariableInfo sourceVariableInfo, uint copyNumbers, uint startNumber, string nameTemplate, uint step)
        {
            var validatorChain = _validatorChainProxy.GetVariableValidator();
            var addrReqest = new Rs485Request(Rs485ValidatingParameter.AddressRegister);
            var bitRequest = new Rs485Request(Rs485ValidatingParameter.BitInRegister);
            uint registerNumber = 0;

            for (uint i = 0; registerNumber < copyNumbers; i++)
            {

                var validAddr = sourceVariableInfo.Register;
                var validBit = sourceVariableInfo.Bit;
                if (sourceVariableInfo.Type == VariableType.DiscreteOutput)
                {
                    // Discrete outputs move by bits and carry into the register. Register 10 bit
                    // 14 with step 1 gives 10/15, then 11/0. With step 3 the first clone reaches
                    // bit 17, that is register 11 bit 1, and the second reaches register 11 bit 4.
                    validBit += step * (i + 1u);
                    if (validBit > 15u)
                    {
                        validAddr += validBit / 16u;
                        validBit %= 16u;
                    }
                }
                else
                    validAddr += step * (i + 1u);

                // Past the last Modbus register no offset can pass the address check any more.
                if (validAddr > ushort.MaxValue)
                    break;

                // The cast needs the source to be an Rs485VariableModel; any other
                // IRs485VariableInfo raises InvalidCastException.
                IRs485VariableInfo validatedVariableModel = ((Rs485VariableModel)sourceVariableInfo).Clone();
                validatedVariableModel.Name = nameTemplate + (startNumber + registerNumber);
                validatedVariableModel.Register = validAddr;
                validatedVariableModel.Bit = validBit;

                // An invalid register address is skipped and the next offset is tried, while a
                // failed bit check stops all replication.
                if (!validatorChain.IsValid(validAddr, validatedVariableModel, addrReqest, null))
                    continue;

                if (!validatorChain.IsValid(validBit, validatedVariableModel, bitRequest, null))
                    break;

                yield return validatedVariableModel;
                registerNumber++;
            }

        }

        private bool CheckNameMatches(uint qty, uint startNum, string baseName)
        {
            // Example: base name T, start 5 and quantity 3 check T5, T6 and T7 with a
            // case-sensitive current-culture comparison. The first match returns true, and a
            // quantity of 0 returns false.
            for (uint i = 0; i < qty; i++)
            {
                var newNum = startNum + i;
                var newVarName = baseName + newNum;

                var existName = _model.GetDeviceVariables().Any(v => string.Equals(v.Name, newVarName, StringComparison.CurrentCulture));
                if (existName)
                    return true;
            }

            return false;
        }

        internal bool RemoveVariable(IRs485VariableInfo variableModel)
        {
            var variableCollectionController = _moduleInterfaceHost.GetVariableCollectionController();
            // The controller removes the variable first. If it throws InvalidOperationException,
            // the number and the modified flag stay as they were, and false is returned after the
            // message is shown.
            try
            {
                variableCollectionController.RemoveVariable(variableModel);
                // Every occurrence of the default name is removed and the remainder must parse as
                // a uint. With default name D, "D7" frees 7, while a custom name frees nothing.
                if (uint.TryParse(variableModel.Name.Replace(ExternalResources.VariableDefaultName, string.Empty), out var numb))
                    _variableNumbers.Remove(numb);

                _model.IsModified = true;

                return true;
            }
            catch (InvalidOperationException exception)
            {
                _moduleInterfaceHost.ShowMessage(Properties.Resources.String4 + exception.Message, MessageBoxButtons.OK, OwenSystemImages.Exclamation,
                    null, null);
                return false;
            }
        }

        public void UpdateModelFromParameters(out string errorString)
        {

            var builder = new StringBuilder();
            // Every converter runs even after one fails, and each failure message goes on its own
            // line. The string is empty when all succeed, and errors are then cleared and the
            // title refreshed regardless.
            foreach (var converter in _model.ParameterValueConverters)
            {
                if (!converter.UpdateModel(out var errorSting))
                    builder.Append(errorSting + Environment.NewLine);
            }

            errorString = builder.ToString();
            ClearErrors();
            OnPropertyChanged(() => Title);
        }

        internal void RemoveDeviceTreeNode(TreeNodeEx treeNode)
        {
            // A node without a TreeNodeEx parent is left alone.
            if (!(treeNode.Parent is TreeNodeEx parent))
                return;

            try
            {
                // Device info is removed from the controller before the tree is touched, so an
                // InvalidOperationException there leaves the tree as it was.
                _moduleInterfaceHost.GetVariableCollectionController().RemoveDeviceInfo(_model);
                // Child nodes are disposed before the node is detached and disposed. The parent's
                // model, when it has one, is flagged as modified.
                treeNode.GetAllChildTreeNodes().DisposeTreeNodes();
                parent.Nodes.Remove(treeNode);
                treeNode.Dispose();
                var modelInfo = parent.ParamsContainer?.GetModelInfo();
                if (modelInfo != null)
                    modelInfo.IsModified = true;

            }
            catch (InvalidOperationException exception)
            {
                _moduleInterfaceHost.ShowMessage(exception.Message, MessageBoxButtons.OK, OwenSystemImages.Exclamation, null, null);
            }
        }

        public object GetService(Type serviceType)
        {
            // Matches on the type's simple name only, so any type with one of these names gets the
            // service; other types get null.
            switch (serviceType.Name)
            {
                case nameof(IValidatorChain):
                    return _validatorChainProxy;
                case nameof(IVariableCollectionController):
                    return _moduleInterfaceHost.GetVariableCollectionController();
            }
            return null;
        }
    }
}
