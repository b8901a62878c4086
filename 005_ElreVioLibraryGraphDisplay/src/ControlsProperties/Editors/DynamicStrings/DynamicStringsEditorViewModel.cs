using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElreVio.LibraryGraphDisplay.Models;
using GalaSoft.MvvmLight;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings
{
    /// <summary>
    /// Edits copies of a dynamic text's texts: a row per value of the variable.
    /// </summary>
    public class DynamicStringsEditorViewModel : ViewModelBase
    {
        public DynamicStringsEditorViewModel(IEnumerable<DynamicString> strings)
        {
            Strings = new ObservableCollection<DynamicString>((strings ?? Enumerable.Empty<DynamicString>())
                .Select(s => new DynamicString { BindedVariableValue = s.BindedVariableValue, StringValue = s.StringValue }));
        }

        public ObservableCollection<DynamicString> Strings { get; }

        /// <summary>
        /// The texts by value, the first text of a value kept when several rows have it.
        /// </summary>
        public IEnumerable<DynamicString> StringsWithUniqueVariable
            => Strings.GroupBy(s => s.BindedVariableValue).Select(g => g.First()).OrderBy(s => s.BindedVariableValue).ToList();
    }
}
