// Stand-in for the vendor library MVP's view model base: property change notice by a property's lambda.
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
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(GetPropertyName(property)));
        }
    }
}
