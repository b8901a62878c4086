// Stand-in for the vendor library MVP: the base of the view models, raising PropertyChanged for a
// property named by text or by an expression, then for the view model as a whole (an empty name), as a
// BindingSource under Mono refreshes its bound controls on that one only.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace MVP
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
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
