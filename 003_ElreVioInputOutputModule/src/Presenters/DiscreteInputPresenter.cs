/*
 * View model for one discrete input. It exposes the comment and the filter as bindable text and
 * validates the filter as an integer in 0..255 before storing it. Validation failures go as text
 * to a command the view supplies, and property-change notifications keep the bound view in step
 * with the model.
 */
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Validators;
using MVP;
using Owen.ExternalInterfaces;
using System;
using System.Globalization;

namespace ElreVio.InputOutputModule.Presenters
{
    internal sealed class DiscreteInputPresenter : BaseViewModel
    {
        private readonly DiscreteInputModel _model;

        public bool FilterVisibled => _model.IsFilter;

        internal DiscreteInputModel Model => _model;

        private ICommand<string> _showErrorMessageCommand = ActionCommand<string>.Empty;

        public string Comment
        {
            get => _model.Comment;
            set
            {
                _model.Comment = value;
                OnPropertyChanged(() => Comment);
            }
        }

        public string FilterAsString
        {
            get => _model.Filter.ToString(CultureInfo.CurrentCulture);
            set
            {
                // The notification is raised even when validation fails, so the view re-reads the
                // model's unchanged value and drops the rejected text.
                if (OnFilterValidate(value))
                {
                    // Convert.ToInt32 on a string parses with the current culture, as the
                    // validator's conversion did.
                    _model.Filter = Convert.ToInt32(value);
                }

                OnPropertyChanged(() => FilterAsString);
            }
        }

        internal DiscreteInputPresenter(DiscreteInputModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            _model = model;
        }

        /// <summary>
        /// Catches every exception from the check, passes its message to the error command and
        /// returns false. For example, "300" gives an OverflowException carrying the range text.
        /// </summary>
        private bool OnFilterValidate(object o)
        {
            try
            {
                IntValueValidator.Check(o, 0, 255);
                return true;
            }
            catch (Exception e)
            {
                _showErrorMessageCommand.Execute(e.Message);
            }

            return false;
        }

        /// <summary>
        /// Refreshes the view after the model's filter has changed elsewhere.
        /// </summary>
        internal void UpdateValues()
        {
            OnPropertyChanged(() => FilterAsString);
        }

        internal void SetShowErrorMessageCommand(ICommand<string> command)
        {
            _showErrorMessageCommand = command;
        }
    }
}
