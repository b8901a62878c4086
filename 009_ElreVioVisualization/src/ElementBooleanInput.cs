/*
 * A design-time diagram shape for a two-state switch bound to one variable, with optional text
 * shown before and after it. The constructors size the shape in symbols from the Length property.
 * FromSnapshot rebuilds a saved element and subscribes to property changes only after style and
 * primitives are restored. During simulation, UpdateFromVariable copies the variable's simulated
 * value into the property. At build time, GetVisualObject emits a coordinate group holding a
 * label, a two-item combo box and a second label. GetState and SetState keep the variable value on
 * a state stack shared with the base class.
 */
using _PropertyVariable = ElreVio.Visualization.Elements.ElementProperties.PropertyVariable;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Owen.Compiling;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Exceptions;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Представляет переключатель.
    /// </summary>
    [Serializable]
    internal sealed class ElementBooleanInput : ControlElement, IVariableDescriptorContainer
    {
        internal const string TypeName = nameof(ElementBooleanInput);

        /// <summary>
        /// Name of the property holding the bound variable descriptor. UpdateFromVariable, the
        /// ListIndex binding, GetVariableDescriptors and SetVariableDescriptor all go through this
        /// one property.
        /// </summary>
        internal const string PropertyVariable = "Variable";

        // Название текста на включенном состоянии переключателя.
        internal const string PropertyTextTrue = "TextTrue";

        // Название текста на выключенном состоянии переключателя.
        internal const string PropertyTextFalse = "TextFalse";

        // Значение, отвечающее за отображение текста перед переключателем.
        internal const string PropertyTextBefore = "TextBefore";

        // Значение, отвечающее за отображение текста за переключателем.
        internal const string PropertyTextAfter = "TextAfter";

        // Редактируемость переключателем.
        internal const string PropertyEditable = "Editable";

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementBooleanInput"/>.
        /// Применяется для <see cref="ControlFactory{T}"/>.
        /// </summary>
        public ElementBooleanInput() { }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementBooleanInput"/>.
        /// Применяется DisplayFactory.
        /// Отрисовывает элемент на вкладке Выборка элементов.
        /// </summary>
        /// <param name="display">Экран, к которому привязан выбираемый элемент.</param>
        /// <param name="properties">Список классов свойств, при выборе элемента на вкладке Выборка элементов, а также из БД.</param>
        public ElementBooleanInput(
            DisplayBaseRendering display,
            IEnumerable<Factories.PropertyElementFactory> properties)
            : base(display, properties)
        {
            // _title later becomes the master's name in CreateMaster.
            _groupName = Properties.Resources.String3;
            _title = Properties.Resources.String50;
            // The renderer is tied to this instance, so Clone must replace it on a copy.
            _rendering = new BooleanInputRendering(this);

            // The Length value is converted to an integer symbol count that sizes the shape; a
            // value of 12 gives a shape 12 symbols wide.
            BasePropertyElement width = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(width.Value));
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementBooleanInput"/>.
        /// Применяется на стадии создания нового <see cref="DisplayDocument"/>.
        /// Восстанавливает свойства созданного элемента.
        /// </summary>
        /// <param name="snapshot">Копия текущего объекта, являющегося производным классом от <see cref="BaseElementSnapshot"/>.</param>
        /// <param name="displayRendering">Отрисовывает выбираемый элемент.</param>
        private ElementBooleanInput(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering)
            : base(snapshot, displayRendering)
        {
            // The snapshot path sets _display explicitly, because CreateMaster and
            // GetVisualProperties read the display and its code page.
            _rendering = new BooleanInputRendering(this);
            _display = displayRendering;

            BasePropertyElement width = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(width.Value));
        }

        /// <summary>
        /// Order matters: construct, apply style, restore primitives from the snapshot, then attach
        /// handlers, so change handlers are wired only once the element is complete.
        /// </summary>
        internal static ElementBooleanInput FromSnapshot(
            ControlElementSnapshot snapshot,
            DisplayBaseRendering displayRendering)
        {
            var element = new ElementBooleanInput(snapshot, displayRendering);
            // Uses the same ability mask as CreateMaster, so restored shapes and newly dropped
            // shapes get the same protection.
            element.InitializeStyle((AbilitiesMask)1288);


            element.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
            element.AttachToEvents();
            return element;
        }

        /// <inheritdoc/>
        public override NMaster CreateMaster()
        {
            // The element is drawn before its style is set and before it is wrapped in a master.
            _display.Draw(_rendering);
            InitializeStyle((AbilitiesMask)1288);

            return new NMaster(
                this, NGraphicsUnit.Pixel,
                _title, Properties.Resources.String49);
        }

        /// <inheritdoc/>
        protected override void AttachToEvents()
        {
            base.AttachToEvents();
            // The four text properties share one redraw handler. Length goes to
            // OnSymbolCountChanged instead, because it changes the shape's size rather than only
            // its text.
            GetProperty(PropertyTextTrue).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyTextFalse).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyTextBefore).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyTextAfter).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyLength).ValueChanged += OnSymbolCountChanged;
        }

        #region IPrimitiveAssignable

        /// <inheritdoc/>
        public override object Clone()
        {
            // The renderer is rebuilt for the copy so that the copy draws itself and not through a
            // renderer bound to the original.
            var clone = (ElementBooleanInput)base.Clone();
            clone._rendering = new BooleanInputRendering(clone);
            return clone;
        }
        #endregion

        #region IUpdatedElement

        /// <inheritdoc/>
        protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
        {
            // With no descriptor bound, the method reports no change.
            var variable = (_PropertyVariable)GetProperty(PropertyVariable);
            var descriptor = variable.Value as IVariableDescriptor;
            if (descriptor == null)
                return false;

            // Single throws if no program item, or more than one, has the descriptor's owner id.
            var program = programItems.Single(item => item.OwnerDocumentId == descriptor.OwnerUniqueId).Program;
            var value = descriptor.GetVariable(program).ValueSimulator;

            // A non-array value is turned into four bytes via UInt32. For example, true becomes 1,
            // which BitConverter gives as {1,0,0,0} on a little-endian machine.
            var bytes = value as byte[] ?? BitConverter.GetBytes(Convert.ToUInt32(value));
            // Returning false when the bytes are equal keeps the element from redrawing on every
            // poll.
            if (variable.ValueSimulator.SequenceEqual(bytes))
                return false;

            variable.ValueSimulator = bytes;
            return true;
        }
        #endregion

        #region IStatable

        /// <inheritdoc/>
        public override void GetState(Stack<object> stack)
        {
            // Base state is pushed first and this element's value last. SetState therefore pops
            // this value first, mirroring the push order.
            base.GetState(stack);

            var propertyVariable = GetProperty(PropertyVariable);
            stack.Push(propertyVariable.Value);
        }

        /// <inheritdoc/>
        public override void SetState(Stack<object> stack)
        {
            GetProperty(PropertyVariable).Value = stack.Pop();
            base.SetState(stack);
            // The change notification is raised only after both this element and the base are
            // restored.
            OnPropertyChanged(null);
        }
        #endregion

        #region IUpdatedElement

        /// <summary>
        /// The X and Y bindings sit at group level. The marker decorator refers to the CoordinateY
        /// id and wraps the three inner visuals produced by GetVisualProperties.
        /// </summary>
        internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
        {
            var propertyCoordinateX = GetProperty(PropertyCoordinateX);
            var propertyCoordinateY = GetProperty(PropertyCoordinateY);

            yield return new GroupVisualObject(new VisualBaseProperty[]
                {
                    propertyCoordinateX.GetBinding((uint)VisualBaseProperty.BindingId.CoordinateX, buildingFacade),
                    propertyCoordinateY.GetBinding((uint)VisualBaseProperty.BindingId.CoordinateY, buildingFacade),

                    new MarkerDecoratorVisualObject((uint)VisualBaseProperty.BindingId.CoordinateY, GetVisualProperties(buildingFacade))
                });
        }
        #endregion

        /// <summary>
        /// Возвращает компилитуемую последовательность нативных свойств для бинарного формата.
        /// </summary>
        /// <param name="buildingFacade">Фасад данных для построения визуального представления элем.</param>
        /// <returns>Компилитуемую последовательность нативных свойств.</returns>
        private IEnumerable<VisualBaseProperty> GetVisualProperties(ISeries200BuilderFacade buildingFacade)
        {
            var propertyTextBefore = GetProperty(PropertyTextBefore);
            var propertyTextAfter = GetProperty(PropertyTextAfter);

            var propTextTrue = GetProperty(PropertyTextTrue);
            var propTextFalse = GetProperty(PropertyTextFalse);
            var propertyEditable = GetProperty(PropertyEditable);
            var propertyVariable = GetProperty(PropertyVariable);

            // Text bytes use the display's code page. Encoding.GetEncoding throws if that code
            // page is unknown.
            var encoding = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage);

            // The leading label's text is encoded to bytes here and bound with the property's own
            // type.
            yield return new LabelVisualObject(new VisualBaseProperty[]
                {
                    BasePropertyElement.GetBinding((uint)VisualBaseProperty.BindingId.Text,
                        encoding.GetBytes(propertyTextBefore.Value.ToString()),
                        propertyTextBefore.TypeProperty,
                        buildingFacade)
                });

            // Because this is an iterator, the type check runs lazily, after the first label has
            // already been yielded. A bound variable must be TINT32. Otherwise an
            // InvalidReferenceException is thrown for this element's reference, or an
            // InvalidOperationException if the descriptor holds no reference to this element.
            var descriptor = propertyVariable.Value as IVariableDescriptor;
            if (descriptor != null && descriptor.TypeVariable != VariableType.TINT32)
                throw new InvalidReferenceException(descriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException(), descriptor);

            // TextFalse comes first and TextTrue second, so list index 0 shows the off text and
            // index 1 the on text. The variable supplies that index and the Editable property
            // decides whether it can be changed.
            yield return new ComboBoxVisualObject(new VisualBaseProperty[]
            {
                            propertyEditable.GetBinding((uint)VisualBaseProperty.BindingId.Editable, buildingFacade),
                            BasePropertyElement.GetBinding((uint)VisualBaseProperty.BindingId.TextList,
                            NativeMethods.StringsToBytes(new[]
                                {
                                    propTextFalse.Value.ToString(),
                                    propTextTrue.Value.ToString()
                                }, encoding),
                                VariableType.TSTRING_ARRAY ,buildingFacade),

                propertyVariable.GetBinding((uint)VisualBaseProperty.BindingId.ListIndex, buildingFacade)
            });

            yield return new LabelVisualObject(new VisualBaseProperty[]
                {
                    BasePropertyElement.GetBinding((uint)VisualBaseProperty.BindingId.Text,
                        encoding.GetBytes(propertyTextAfter.Value.ToString()),
                        propertyTextAfter.TypeProperty,
                        buildingFacade)
                });
        }

        #region IVariableDescriptorContainer implementation

        /// <inheritdoc/>
        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            // Yields zero or one descriptor. A missing property or a non-descriptor value gives an
            // empty sequence.
            var variableDescriptor = GetProperty(PropertyVariable)?.Value as IVariableDescriptor;

            if (variableDescriptor != null)
            {
                yield return variableDescriptor;
            }
        }

        /// <inheritdoc/>
        public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
        {
            // propertyName is not consulted; the descriptor is always written into the Variable
            // property, and nothing happens if that property is absent.
            BasePropertyElement property = GetProperty(PropertyVariable);
            if (property == null)
                return;

            property.Value = variableDescriptor;
        }
        #endregion
    }
}
