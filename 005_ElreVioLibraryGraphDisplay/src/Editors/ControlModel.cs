using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.ControlsProperties;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// A control of a screen (or a device button): its kind (Name and Type are the model's full type name,
    /// as the packer and the view factories read it), title and properties; a property's change is raised
    /// as PropertyChanged with the property's name.
    /// </summary>
    public class ControlModel : IControl, INotifyPropertyChanged, ICloneable
    {
        protected PropertyCollection _propList;
        protected Dictionary<string, BasePropertyElement> _properties;

        public ControlModel(string type, string title, PropertyCollection properties)
        {
            Type = type;
            Title = title;
            _propList = properties;
            _properties = properties.ToDictionary(p => p.Name, p => p);
            AttachProperties();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Guid Id { get; private set; } = Guid.NewGuid();

        public string Type { get; }

        public string Name => Type;

        public virtual string Title { get; }

        public IEnumerable<IElementProperty> Properties => _propList;

        public virtual bool IsSetsVariableBindingToReadonly => false;

        public BasePropertyElement GetProperty(string name) => _properties.TryGetValue(name, out var property) ? property : null;

        public void VerifyValue(ref object value, IPropertyValidator validator) => validator?.Validate(ref value, this);

        /// <summary>
        /// Tells the references manager the variables the control's properties bind, when the control is
        /// added to a screen (or back), or that they go with it.
        /// </summary>
        internal void SendReferences(bool added) => _propList.ForEach(p => p.SendReferences(added));

        public virtual object Clone()
        {
            var clone = (ControlModel)MemberwiseClone();
            clone.Id = Guid.NewGuid();
            clone.PropertyChanged = null;
            clone._propList = new PropertyCollection(_propList.Select(p => p.Clone()));
            clone._properties = clone._propList.ToDictionary(p => p.Name, p => p);
            clone.AttachProperties();
            return clone;
        }

        protected void RaisePropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        private void AttachProperties()
        {
            foreach (var property in _propList)
            {
                property.Owner = this;
                property.ValueChanged += (s, e) => RaisePropertyChanged(((BasePropertyElement)s).Name);
            }

            // A control's read-only switch turns the binding of its variables one-way or back.
            GetProperty("ReadOnly")?.ToEnumerable().ForEach(p => p.ValueChanged += (s, e) => _propList.OfType<PropertyVariable>()
                .Where(v => v.VariablesIds.Any())
                .ForEach(v => Messenger.Default.Send(new ReferenceToVariableChangedBindingTypeMessage((IVariable)v.Value, v.Id, v.IsReadOnlyBinding))));
        }
    }
}
