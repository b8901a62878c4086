using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.UndoRedo;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    /// <summary>
    /// A selected control (or device button) as the host's property grid shows it: a row per property.
    /// A value set in the grid is undone with the screen's history (when the grid records it) and tells the
    /// host the visualization changed; variables, actions and texts are edited in their dialogs.
    /// </summary>
    public sealed class ViewModelForPropertyGrid : CustomTypeDescriptor, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Kept so Dispose can unsubscribe from the same elements.
        /// </summary>
        private readonly List<BasePropertyElement> _elements;

        internal ViewModelForPropertyGrid(IControl control, IHost host, ScreenHistoryManager history, bool recordHistory)
        {
            Id = control.Id;
            Title = control.Title;
            _elements = control.Properties.OfType<BasePropertyElement>().ToList();
            // Changes made outside the grid, such as undo or dialogs, are raised as
            // PropertyChanged so the grid refreshes. Dispose must remove these handlers, or the
            // elements keep this object alive.
            _elements.ForEach(e => e.ValueChanged += OnValueChanged);
            // Without recording, the history is null, so edits made in this grid cannot be undone.
            Properties = new PropertyDescriptorCollection(_elements.Select(e => (PropertyDescriptor)new ElementPropertyDescriptor(e, host, recordHistory ? history : null,
                n => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(n)))).ToArray());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Guid Id { get; }

        public string Title { get; }

        private PropertyDescriptorCollection Properties { get; }

        public override PropertyDescriptorCollection GetProperties() => Properties;

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) => Properties;

        /// <summary>
        /// Each descriptor reads from its own element, so this object is the owner of every row.
        /// </summary>
        public override object GetPropertyOwner(PropertyDescriptor pd) => this;

        public void Dispose() => _elements.ForEach(e => e.ValueChanged -= OnValueChanged);

        public override string ToString() => Title;

        private void OnValueChanged(object sender, PropertyValueEventArgs e) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((BasePropertyElement)sender).Name));

        internal sealed class ElementPropertyDescriptor : PropertyDescriptor
        {
            private readonly IHost _host;
            private readonly ScreenHistoryManager _history;
            private readonly Action<string> _changed;

            public ElementPropertyDescriptor(BasePropertyElement element, IHost host, ScreenHistoryManager history, Action<string> changed) : base(element.Name, null)
            {
                Element = element;
                _host = host;
                _history = history;
                _changed = changed;
            }

            public BasePropertyElement Element { get; }

            public override string DisplayName => Element.DisplayName;

            public override Type ComponentType => typeof(ViewModelForPropertyGrid);

            public override bool IsReadOnly => false;

            /// <summary>
            /// Bindings and action groups report their interface type. Other properties take the
            /// type of their current value, or object while the value is null.
            /// </summary>
            public override Type PropertyType => Element switch
            {
                PropertyVariable _ => typeof(IVariable),
                PropertyActionGroup _ => typeof(IActionGroup),
                PropertyButtonsCombindedProperty _ => typeof(IActionGroup),
                _ => Element.Value?.GetType() ?? typeof(object),
            };

            /// <summary>
            /// These kinds open the modal dialog; other properties use the grid's default editors.
            /// </summary>
            public override object GetEditor(Type editorBaseType)
                => editorBaseType == typeof(UITypeEditor) && (Element is PropertyVariable || Element is PropertyActionGroup
                    || Element is PropertyButtonsCombindedProperty || Element is PropertyDynamicStringGroup) ? new ElementValueEditor() : base.GetEditor(editorBaseType);

            public override object GetValue(object component) => Element.Value;

            public override void SetValue(object component, object value)
            {
                // The old value is read before the set, and the new one is read back after it. The
                // history then holds the value the element kept.
                var oldValue = Element.Value;
                Element.Value = value;
                _history?.PushNewCommand(new PropertyChangedHistoryCommand(Element, oldValue, Element.Value));
                // Every value set in the grid tells the host the visualization changed, whether or
                // not history is recorded.
                _host.NotifyOnVisualizationChanges(true);
                _changed(Element.Name);
            }

            /// <summary>
            /// Values cannot be reset.
            /// </summary>
            public override bool CanResetValue(object component) => false;

            public override void ResetValue(object component)
            {
            }

            /// <summary>
            /// False, so the grid does not show values as changed from a default.
            /// </summary>
            public override bool ShouldSerializeValue(object component) => false;
        }
    }
}
