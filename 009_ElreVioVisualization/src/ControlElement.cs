/*
 * Serves as the base for screen control elements whose editable settings live in a list of
 * property objects rather than in fields. The list comes from factories or from a snapshot and is
 * then indexed by name. Insertion into a screen document, deserialization and paste each wire up
 * coordinate syncing, change notifications and variable-reference bookkeeping, and removal from
 * the document takes the references and handlers back off. The coordinate and length properties
 * drive the element's place and width on the drawing, and UpdateCoordinates writes the real
 * position back into them. The ICustomTypeDescriptor members show each property object's public
 * members in a property grid, and Simulate lets subclasses redraw from program variables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ElreVio.Visualization.Elements.ElementList;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Enums;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Helper;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Owen.Compiling;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.History;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>
    /// The name index and the reference-handler map are not serialized, so OnDeserialized and
    /// InitializeAfterDeserialized rebuild them.
    /// </summary>
    [Serializable]
    public abstract class ControlElement : BaseElement, ICustomTypeDescriptor, INotifyPropertyChanged, IControlElement, IVisualizationItem, ISelectableElement
    {
        // ReSharper disable MemberCanBePrivate.Global
        // ReSharper disable InconsistentNaming
        internal const string PropertyCoordinateX = "CoordinateX";
        /// <summary>
        /// These names are looked up through GetProperty, so a subclass's property list must
        /// contain them; AttachToEvents and UpdateCoordinates fetch the coordinate ones without
        /// checking.
        /// </summary>
        internal const string PropertyCoordinateY = "CoordinateY";
        internal const string PropertyLength = "ElementLength";
        // ReSharper restore InconsistentNaming
        // ReSharper restore MemberCanBePrivate.Global

        protected int _countSymbols;

        /// <summary>
        /// Maps each property's Name to its object in _propList; OnPropertyListCreated rebuilds it
        /// after construction, deserialization, insertion and cloning.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, BasePropertyElement> _properties;
        /// <summary>
        /// The serialized list of property objects, in the order the factories or snapshot gave
        /// them.
        /// </summary>
        private PropertyCollection _propList;
        private bool _isHoveringElement;
        /// <summary>
        /// Holds the exact delegates subscribed to each property's reference events; a newly
        /// created lambda would not match, so OnRemovedFromDocument needs these to unsubscribe.
        /// </summary>
        [NonSerialized]
        private Dictionary<BasePropertyElement, (Action<object, IVariableDescriptor> Added, Action<object, IVariableDescriptor> Removed)> _referenceHandlers;

        /// <summary>
        /// Name given to the clones made by CreateHoveringElement.
        /// </summary>
        public const string HoveredElementName = nameof(HoveredElementName);
        internal static NFillStyle DefaultFillStyle = new NColorFillStyle(Color.Transparent);

        /// <summary>
        /// True only on clones made by CreateHoveringElement.
        /// </summary>
        public bool IsHoveringElement
        {
            get
            {
                return _isHoveringElement;
            }
        }

        public int CountSymbols
        {
            get
            {
                return _countSymbols;
            }
            // An equal value returns early; other values also recompute the desired size through
            // SetCountSymbols.
            set
            {
                if (value == _countSymbols)
                {
                    return;
                }
                SetCountSymbols(value);
            }
        }

        /// <summary>
        /// Leaves _propList unset, so GetProperty throws until a list is assigned and indexed.
        /// </summary>
        protected ControlElement()
        {
        }

        protected ControlElement(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties) : base(display)
        {
            // Each factory creates one property, and the factory order becomes the list order.
            _propList = new PropertyCollection(properties.Select(item => item.Create()));
            OnPropertyListCreated();
        }

        /// <summary>
        /// Maps each saved property snapshot back to the property class that produced it, keeping
        /// the saved order.
        /// </summary>
        protected ControlElement(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering) : base(snapshot.ElementSnapshot, displayRendering)
        {
            BasePropertyElement FromSnapshot(BaseElementPropertySnapshot x)
            {
                switch (x)
                {
                    case PropertyListStringSnapshot listSnapshot:
                        return new PropertyListString(listSnapshot);
                    case PropertyVariableSnapshot variableSnapshot:
                        return new PropertyVariable(variableSnapshot);
                    case PropertyConstantSnapshot constantSnapshot:
                        return new PropertyConstantValue(constantSnapshot);
                    case PropertyDateTimeSnapshot dateTimeSnapshot:
                        return new PropertyDateTime(dateTimeSnapshot);
                    // A logic value property (true or false, or a logic variable) is saved in a value property's form.
                    case PropertyValueSnapshot valueSnapshot when valueSnapshot.ElementPropertySnapshot.DataType == VariableType.Logic:
                        return new PropertyBoolean(valueSnapshot);
                    case PropertyValueSnapshot valueSnapshot:
                        return new PropertyValue(valueSnapshot);
                    case PropertyEnumSnapshot enumSnapshot:
                        // Only these two enum type names can be restored, and any other name
                        // throws.
                        return enumSnapshot.TypeName switch
                        {
                            nameof(BooleanEnum) => new PropertyConstantEnum<BooleanEnum>(enumSnapshot),
                            nameof(BindingVariableType) => new PropertyConstantEnum<BindingVariableType>(enumSnapshot),
                            _ => throw new NotSupportedException()
                        };
                    case PropertyDecimalPlacesSnapshot decimalPlacesSnapshot:
                        return new PropertyDecimalPlaces(decimalPlacesSnapshot);
                    // An unknown snapshot type throws, so the whole element fails to load.
                    default:
                        throw new NotSupportedException();
                }
            }

            _propList = new PropertyCollection(snapshot.Properties.Select(FromSnapshot));
            OnPropertyListCreated();
        }

        /// <summary>
        /// Stores the runtime class's short name, the base element's snapshot and one snapshot per
        /// property in list order, which the snapshot constructor reads back in the same order.
        /// </summary>
        public ControlElementSnapshot CreateSnapshot()
        {
            return new ControlElementSnapshot(
                GetType().Name,
                CreateElementSnapshot(),
                _propList.Select(item => item.CreateSnapshot())
                );
        }

        /// <summary>
        /// Rebuilds the name index and subscribes to coordinate and value events right after
        /// deserialization; variable references wait for InitializeAfterDeserialized, which needs a
        /// host.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext sc)
        {
            OnPropertyListCreated();
            AttachToEvents();
        }

        /// <summary>
        /// Each property is initialized against the host before InitializeReferences reads its
        /// Value, so the reference goes to the variable the property holds after that call.
        /// </summary>
        internal void InitializeAfterDeserialized(IHostContract host)
        {
            foreach (var property in _propList)
            {
                property.InitializeAfterDeserialized(host);
                InitializeReferences(property);
            }
        }

        /// <summary>
        /// The paste map from old variable ids to descriptors reaches each property before its
        /// references are registered.
        /// </summary>
        internal void InitializeAfterPaste(IHostContract host, Dictionary<Guid, IVariableDescriptor> oldVariableToNew)
        {
            foreach (var property in _propList)
            {
                property.InitializeAfterPaste(host, oldVariableToNew);
                InitializeReferences(property);
            }
        }

        /// <summary>
        /// Registers this element on the currently bound variable, then subscribes handlers for
        /// later rebinds and stores them for removal.
        /// </summary>
        private void InitializeReferences(BasePropertyElement property)
        {
            var prop = property;
            RestoreVariableReference(property);
            var added = OnVariableReferenceAdded(prop);
            var removed = OnVariableReferenceRemoved();
            property.VariableReferenceAdded += added;
            property.VariableReferenceRemoved += removed;
            // Kept so that removal from the document can unsubscribe these very handlers.
            (_referenceHandlers ??= new Dictionary<BasePropertyElement, (Action<object, IVariableDescriptor> Added, Action<object, IVariableDescriptor> Removed)>())[property] = (added, removed);
        }

        private void RestoreVariableReference(BasePropertyElement propertyElement)
        {
            // Only a property whose Value is a variable descriptor gets a reference.
            if (!(propertyElement.Value is IVariableDescriptor variableDescriptor))
            {
                return;
            }
            variableDescriptor.AddVariableReference(CreateVariableReference(propertyElement.Name));
        }

        private BaseReferenceToVariableDescriptor CreateVariableReference(string propertyName)
        {
            // The reference names this element and the property, so a variable can report which
            // property of which element uses it.
            return new VariableReferenceFromControlElement(this, propertyName, ReferenceToDocumentType.ControlElement, ReferenceAction.Modified);
        }

        /// <summary>
        /// A coordinate edit moves the element, and a change to any property raises PropertyChanged
        /// with "Value".
        /// </summary>
        protected virtual void AttachToEvents()
        {
            GetProperty(PropertyCoordinateX).ValueChanged += OnCoordXChanged;
            GetProperty(PropertyCoordinateY).ValueChanged += OnCoordYChanged;

            foreach (var element in _propList)
            {
                element.ValueChanged += (sender, args) =>
                {
                    OnPropertyChanged("Value");
                };
            }
        }

        private void OnPropertyListCreated()
        {
            // Dictionary.Add throws on a duplicate name, so property names must be unique within
            // one element.
            _properties = new Dictionary<string, BasePropertyElement>();
            foreach (var element in _propList)
            {
                _properties.Add(element.Name, element);
            }
        }

        /// <summary>
        /// Throws ArgumentException when the index was never built and InvalidOperationException
        /// for an unknown name.
        /// </summary>
        internal BasePropertyElement GetProperty(string name)
        {
            if (_properties == null)
            {
                throw new ArgumentException(Properties.Resources.String48);
            }
            if (!_properties.TryGetValue(name, out var element))
            {
                throw new InvalidOperationException(Properties.Resources.String37);
            }
            return element;
        }

        public void VerifyValue(ref object value, IPropertyValidator validator)
        {
            // A null validator leaves the value as it is.
            validator?.Validate(ref value, this);
        }

        public IEnumerable<IElementProperty> GetElementProperties()
        {
            return _propList;
        }

        /// <summary>
        /// Gives the element a fresh id, free for its concrete type in this document, and a new
        /// Guid, then syncs the coordinate properties from its real position before events are
        /// attached.
        /// </summary>
        public override void OnInsertedToDocument(ScreenDrawingDocument document)
        {
            Id = document.GetFreeControlElementId(GetType());
            UniqueId = Guid.NewGuid();
            OnPropertyListCreated();
            UpdateCoordinates();
            AttachToEvents();
            // Starts a new handler map, so handlers stored before insertion are no longer tracked.
            _referenceHandlers = new Dictionary<BasePropertyElement, (Action<object, IVariableDescriptor> Added, Action<object, IVariableDescriptor> Removed)>();
            foreach (var property in _propList)
            {
                if (property.Value is IVariableDescriptor variableDescriptor)
                {
                    variableDescriptor.AddVariableReference(CreateVariableReference(property.Name));
                }
                var added = OnVariableReferenceAdded(property);
                var removed = OnVariableReferenceRemoved();
                property.VariableReferenceAdded += added;
                property.VariableReferenceRemoved += removed;
                _referenceHandlers[property] = (added, removed);
            }
        }

        /// <summary>
        /// The closure keeps the property, so a later binding records the right property name on
        /// the new variable.
        /// </summary>
        private Action<object, IVariableDescriptor> OnVariableReferenceAdded(BasePropertyElement prop)
        {
            return (sender, descriptor) =>
            {
                descriptor.AddVariableReference(CreateVariableReference(prop.Name));
            };
        }

        /// <summary>
        /// Removal passes only this element to the descriptor, not the property name.
        /// </summary>
        private Action<object, IVariableDescriptor> OnVariableReferenceRemoved()
        {
            return (sender, descriptor) =>
            {
                descriptor.RemoveExternalReference(this);
            };
        }

        /// <summary>
        /// Drops this element's references from every bound variable first, then unsubscribes the
        /// stored handlers; properties without stored handlers, or a map never built, are skipped.
        /// </summary>
        internal void OnRemovedFromDocument()
        {
            foreach (var variable in _propList.Select(item => item.Value as IVariableDescriptor).Where(item => item != null))
            {
                variable.RemoveAllVariableReferences(this);
            }

            foreach (var element in _propList)
            {
                if (_referenceHandlers == null || !_referenceHandlers.TryGetValue(element, out var handlers))
                {
                    continue;
                }
                element.VariableReferenceAdded -= handlers.Added;
                element.VariableReferenceRemoved -= handlers.Removed;
            }
        }

        /// <summary>
        /// UpdateCurrentValue writes the position from the document into the X and Y properties,
        /// and the empty name sent by OnPropertyChanged tells bindings that all properties changed.
        /// </summary>
        internal override void UpdateCoordinates()
        {
            var point = GetLocation();
            var x = GetProperty(PropertyCoordinateX);
            var y = GetProperty(PropertyCoordinateY);
            x.UpdateCurrentValue(point.X);
            y.UpdateCurrentValue(point.Y);
            OnPropertyChanged();
        }

        /// <summary>The value a property had before the element moved goes into the drawing's history (while it records), with the move.</summary>
        internal void RecordValue(BasePropertyElement property, object before) =>
            ((HistoryManager)Drawing.GetServiceOfType(typeof(HistoryManager)))?.Record(new PropertyChangedAction(property, new StateProperty("Value", before)));

        /// <summary>
        /// Changes coming from a variable binding are ignored, so only an edit moves the element.
        /// The sender must be a PropertyValue, and Convert.ToByte limits X to 0 to 255: a value of
        /// 300 throws OverflowException.
        /// </summary>
        protected virtual void OnCoordXChanged(object sender, PropertyValueEventArgs e)
        {
            if (e.IsVariableBinding)
            {
                return;
            }
            var valueProperty = (PropertyValue)sender;
            var point = GetLocation();
            SetLocation(Convert.ToByte(valueProperty.Value), point.Y);
            Drawing.SmartRefreshAllViews();
        }

        /// <summary>
        /// Same rules as OnCoordXChanged, applied to Y with X kept.
        /// </summary>
        protected virtual void OnCoordYChanged(object sender, PropertyValueEventArgs e)
        {
            if (e.IsVariableBinding)
            {
                return;
            }
            var valueProperty = (PropertyValue)sender;
            var point = GetLocation();
            SetLocation(point.X, Convert.ToByte(valueProperty.Value));
            Drawing.SmartRefreshAllViews();
        }

        /// <summary>
        /// Rounds the width to whole symbols with a floor of one: width 55 over SymbolWidth 10
        /// gives 5.5 + 0.5, so 6; width 3 gives 0.8, which truncates to 0 and becomes 1.
        /// </summary>
        public override void SetSymbolCountFromBounds(NRectangleF newBounds)
        {
            int new_length = (int)(newBounds.Width / SymbolWidth + 0.5f);
            new_length = Math.Max(new_length, 1);
            GetProperty(PropertyLength).Value = Math.Max(1, new_length);
        }

        /// <summary>
        /// Updates the count and desired size. If Bounds already match within 0.001 it stops;
        /// otherwise it posts the resize to the current SynchronizationContext, so it runs after
        /// this handler returns. The calling thread needs a synchronization context.
        /// </summary>
        protected void OnSymbolCountChanged(object sender, PropertyValueEventArgs e)
        {
            if (e.IsVariableBinding)
            {
                return;
            }
            SetCountSymbols(Convert.ToInt32(((BasePropertyElement)sender).Value));
            var desiredBounds = new NRectangleF(Bounds.Location, _desireSize);
            if (Bounds.EqualsWithTolerance(desiredBounds, 0.001f))
            {
                return;
            }
            SynchronizationContext.Current.Post(
                _ =>
                    {
                        Bounds = desiredBounds;
                        Redraw();
                        Drawing.SmartRefreshAllViews();
                    }, null);
        }

        /// <summary>
        /// Edits, but not binding updates, redraw the element and mark the drawing modified when a
        /// ModifiedService is registered.
        /// </summary>
        protected void OnPropertyValueChanged(object sender, PropertyValueEventArgs e)
        {
            if (e == null) throw new ArgumentNullException(nameof(e));

            if (e.IsVariableBinding)
            {
                return;
            }
            Redraw();
            Drawing.SmartRefreshAllViews();
            ((ModifiedService)Drawing.GetServiceOfType(typeof(ModifiedService)))?.Signal();
        }

        /// <summary>
        /// The count is pushed after the base state, so SetState must pop it first.
        /// </summary>
        public override void GetState(Stack<object> stack)
        {
            base.GetState(stack);
            stack.Push(_countSymbols);
        }

        internal virtual void Refresh()
        {
        }

        /// <summary>
        /// Pops in reverse of GetState's push order.
        /// </summary>
        public override void SetState(Stack<object> stack)
        {
            _countSymbols = (int)stack.Pop();
            base.SetState(stack);
        }

        /// <summary>
        /// Only stores the target size: count 6 with SymbolWidth 10 gives width 60 at SymbolHeight.
        /// Bounds change elsewhere, as in OnSymbolCountChanged.
        /// </summary>
        internal void SetCountSymbols(int count)
        {
            _countSymbols = count;
            _desireSize = new NSizeF(SymbolWidth * _countSymbols, SymbolHeight);
        }

        /// <summary>
        /// Клонирование элемента
        /// </summary>
        public override object Clone()
        {
            var element = (ControlElement)base.Clone();
            // Each property object is cloned, so the copy never shares property instances with the
            // source, and the index is then rebuilt over the new list.
            element._propList = new PropertyCollection(_propList.Select(item => (BasePropertyElement)item.Clone()));
            element._properties = _properties;
            element.OnPropertyListCreated();
            return element;
        }

        public AttributeCollection GetAttributes()
        {
            // Passing true for noCustomTypeDesc makes TypeDescriptor skip this class's own
            // ICustomTypeDescriptor members, which keeps these calls from recursing back into
            // themselves.
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // The overload builds its list from _propList, whatever attributes are passed.
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[] { });
        }

        /// <summary>
        /// Every public member of each property object's runtime type becomes one grid descriptor.
        /// Its attributes are the member's own plus the property's category, display name,
        /// description and read-only flag, each added only when the member doesn't declare that
        /// attribute type itself; a member with its own ReadOnlyAttribute keeps it and gets the
        /// other three.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var list = new List<PropertyDescriptor>();

            foreach (var property in _propList)
            {
                var propDefaultValue = property.DefaultValue;

                var reqAttrs = new Attribute[]
                {
                    new CategoryAttribute(property.Category),
                    new DisplayNameAttribute(property.DisplayName),
                    new DescriptionAttribute(property.Description),
                    new ReadOnlyAttribute(property.IsReadOnly)
                };

                var propertyType = property.GetType();
                var props = propertyType.GetProperties();

                list.AddRange(props
                    .Select(innerProperty => new
                    {
                        // ReSharper disable once AccessToModifiedClosure
                        innerProperty,
                        innerAttrsList = innerProperty
                            .GetCustomAttributes(true)
                            .Cast<Attribute>()
                            .Concat(reqAttrs
                                .Where(attribute => !Attribute.IsDefined(innerProperty, attribute.GetType())))
                            .ToArray()
                    })
                    .Select(a => new ElementPropertyDescriptor(this, property, a.innerProperty, propDefaultValue, a.innerAttrsList)));
            }

            return new PropertyDescriptorCollection(list.ToArray());
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The element itself owns every descriptor, as the property objects are reached
            // through ElementPropertyDescriptor.
            return this;
        }

        /// <summary>
        /// Координаты элемента
        /// </summary>
        internal Point GetLocation()
        {
            // The position is held by the screen document, so an element not in a drawing has no
            // location.
            if (Drawing == null)
            {
                throw new ArgumentNullException(nameof(Drawing));
            }
            return ((ScreenDrawingDocument)Drawing).GetLocation(this);
        }

        internal void SetLocation(int x, int y)
        {
            if (Drawing == null)
            {
                throw new ArgumentNullException(nameof(Drawing));
            }
            ((ScreenDrawingDocument)Drawing).SetLocation(this, new Point(x, y));
        }

        /// <summary>
        /// The host comes from the document's first view, which must be a ScreenDrawingView.
        /// </summary>
        internal IHostContract GetHost()
        {
            var drawing = (NDocument)Drawing;
            if (drawing == null)
            {
                throw new ArgumentNullException(nameof(drawing));
            }
            var screenView = drawing.Views[0] as ScreenDrawingView;
            if (screenView == null)
            {
                throw new ArgumentNullException(nameof(screenView));
            }
            return screenView.Host;
        }

        /// <summary>
        /// The backing field is not serialized, so subscribers never travel with the element.
        /// </summary>
        [field: NonSerialized]
        public new event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the base notification and this class's own event with the same name; a null name
        /// becomes empty, which bindings read as all properties changed.
        /// </summary>
        internal new void OnPropertyChanged(string name = null)
        {
            name ??= string.Empty;
            base.OnPropertyChanged(name);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        internal void VerifyValue(ref object newValue, BasePropertyValidator validator)
        {
            validator?.Check(ref newValue, this);
        }

        /// <summary>
        /// The subclass reports whether variable values changed the element, and only then is it
        /// redrawn.
        /// </summary>
        internal void Simulate(IEnumerable<ProgramItem> programItems)
        {
            if (!UpdateFromVariable(programItems))
            {
                return;
            }
            Redraw();
            ((NDocument)Drawing).SmartRefreshAllViews();
        }

        protected abstract bool UpdateFromVariable(IEnumerable<ProgramItem> programItems);

        /// <summary>
        /// The hover clone gets copies of the shared hover fill and stroke, so changing one
        /// element's style never changes the shared object. The text style is replaced only when
        /// the source has one, keeping its font style with the hover color.
        /// </summary>
        internal ControlElement CreateHoveringElement()
        {
            var element = (ControlElement)Clone();
            element.Name = HoveredElementName;
            element._isHoveringElement = true;
            element.Style.FillStyle = (NFillStyle)NativeMethods.HoveredFillRectangle.Clone();
            var ntextStyle = Style.TextStyle;
            if (ntextStyle != null)
            {
                element.Style.TextStyle = new NTextStyle(ntextStyle.FontStyle, NativeMethods.HoveredTextColor);
            }
            element.Style.StrokeStyle = (NStrokeStyle)NativeMethods.EmptyStroke.Clone();
            return element;
        }

        public object GetSelectableElementProperty()
        {
            return this;
        }

        internal string GetPathFromScreenDevice(ScreenDevice screenDevice)
        {
            if (screenDevice == null) throw new ArgumentNullException(nameof(screenDevice));

            // Labels come from resources, with the screen title first and the element title
            // second.
            return $"{Properties.Resources.String82} \"{screenDevice.Title}\" -> {Properties.Resources.String84} \"{Title}\"";
        }

        /// <summary>
        /// Sets which edits the diagram allows from the mask and a default text style with em size
        /// 20.
        /// </summary>
        protected internal void InitializeStyle(AbilitiesMask abilitiesMask = AbilitiesMask.AllExceptAttachmentsAndVertices)
        {
            Protection = new NAbilities(abilitiesMask);
            Style.TextStyle = new NTextStyle()
            {
                FontStyle = { EmSize = new NLength(20) }
            };
        }
    }
}
