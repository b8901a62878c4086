// Stand-in for the vendor library MVP's view model base: property change notice by a property's name or
// lambda, then for the view model as a whole (an empty name), as a BindingSource under Mono refreshes its
// bound controls on that one only.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Owen.General;

namespace MVP
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            return ExtensionMethods.GetPropertyName(property);
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(GetPropertyName(property));
        }

        /// <summary>Raises the change of the property and of a second one where given.</summary>
        protected void OnPropertyChanged(string propertyName, string otherPropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (otherPropertyName != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(otherPropertyName));
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
