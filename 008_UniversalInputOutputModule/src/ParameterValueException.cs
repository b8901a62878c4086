/*
 * Exception tied to one parameter view model. Its Message is a small HTML-style fragment: the base
 * message in bold and, when the view model supplies details, those lines in gray below it.
 */
using System;
using System.Text;
using UniversalInputOutputModule.ViewModels;

namespace UniversalInputOutputModule
{
    /// <summary>
    /// Исключение при некорректных значениях параметров
    /// </summary>
    internal sealed class ParameterValueException : Exception
    {
        /// <summary>
        /// Must be non-null whenever Message is read, because GetDetailsMessage calls into it.
        /// </summary>
        private readonly ParameterViewModel _parameterViewModel;

        #region .ctor

        public ParameterValueException(ParameterViewModel parameterViewModel)
        {
            _parameterViewModel = parameterViewModel;
        }

        public ParameterValueException(string message, ParameterViewModel parameterViewModel)
            : base(message)
        {
            _parameterViewModel = parameterViewModel;
        }

        public ParameterValueException(string message, Exception innerException,
            ParameterViewModel parameterViewModel)
            : base(message, innerException)
        {
            _parameterViewModel = parameterViewModel;
        }

        #endregion

        private string GetDetailsMessage()
        {
            // Using base.Message avoids recursing into the Message override below.
            var messageBuilder = new StringBuilder("<b>" + base.Message + "</b>");

            // Detail lines are joined with line breaks; when there are none, the result is empty
            // and only the bold text is returned.
            var additionalDetails = string.Join("<br/>", _parameterViewModel.GetDetailsDescription());
            if (!string.IsNullOrEmpty(additionalDetails))
            {
                messageBuilder.Append("<br/><br/><font color='dimgray'>" + additionalDetails + "</font>");
            }

            return messageBuilder.ToString();
        }

        #region Properties

        public override string Message => GetDetailsMessage();

        #endregion
    }
}
