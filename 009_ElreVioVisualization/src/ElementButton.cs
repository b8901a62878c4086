using _PropertyPressed = ElreVio.Visualization.Elements.ElementProperties.PropertyBoolean;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;
using System;
using System.Collections.Generic;
using System.Text;
using Owen.Compiling;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Представляет переключатель.
    /// </summary>
    [Serializable]
    internal sealed class ElementButton : ControlElement
    {
        internal const string TypeName = nameof(ElementButton);

        /// <summary>
        /// Name of the property holding the pressed state; it is stored in the state stack and
        /// redraws the element on change.
        /// </summary>
        internal const string PropertyPressed = "Pressed";

        // Название текста на включенном состоянии переключателя.
        internal const string PropertyTextTrue = "TextTrue";

        // Название текста на выключенном состоянии переключателя.
        internal const string PropertyTextFalse = "TextFalse";

        /// <summary>
        /// Key of a property that this class never reads or subscribes to.
        /// </summary>
        internal const string PropertyPRbutton = "PRbutton";

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementButton"/>.
        /// Применяется для <see cref="ControlFactory{T}"/>.
        /// </summary>
        public ElementButton() { }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementButton"/>.
        /// Применяется DisplayFactory.
        /// Отрисовывает элемент на вкладке Выборка элементов.
        /// </summary>
        /// <param name="display">Экран, к которому привязан выбираемый элемент.</param>
        /// <param name="properties">Список классов свойств, при выборе элемента на вкладке Выборка элементов, а также из БД.</param>
        public ElementButton(
            DisplayBaseRendering display,
            IEnumerable<Factories.PropertyElementFactory> properties)
            : base(display, properties)
        {
            _groupName = Properties.Resources.String3;
            _title = Properties.Resources.String56;
            _rendering = new ButtonRendering(this);

            // The width in characters comes from the Length property, as in the other text
            // elements.
            BasePropertyElement width = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(width.Value));
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementButton"/>.
        /// Применяется на стадии создания нового <see cref="DisplayDocument"/>.
        /// Восстанавливает свойства созданного элемента.
        /// </summary>
        /// <param name="snapshot">Копия текущего объекта, являющегося производным классом от <see cref="BaseElementSnapshot"/>.</param>
        /// <param name="displayRendering">Отрисовывает выбираемый элемент.</param>
        private ElementButton(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering)
            : base(snapshot, displayRendering)
        {
            // Unlike ElementBooleanInput, _display is not set here, so it is left to the base
            // constructor.
            _rendering = new ButtonRendering(this);

            BasePropertyElement width = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(width.Value));
        }

        internal static ElementButton FromSnapshot(
            ControlElementSnapshot snapshot,
            DisplayBaseRendering displayRendering)
        {
            var element = new ElementButton(snapshot, displayRendering);
            // Style first, then the snapshot primitives, then events, so restoring does not fire
            // change handlers.
            element.InitializeStyle((AbilitiesMask)1288);
            element.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
            element.AttachToEvents();
            return element;
        }

        /// <inheritdoc/>
        public override NMaster CreateMaster()
        {
            _display.Draw(_rendering);
            // Sets protection directly instead of calling InitializeStyle, and sets a 20 unit font
            // so the preview in the master is readable.
            Protection = new NAbilities((AbilitiesMask)1288);
            Style.TextStyle = new NTextStyle() { FontStyle = { EmSize = new NLength(20) } };

            return new NMaster(
                this, NGraphicsUnit.Pixel,
                _title, Properties.Resources.String57);
        }

        /// <inheritdoc/>
        protected override void AttachToEvents()
        {
            base.AttachToEvents();
            GetProperty(PropertyPressed).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyTextTrue).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyTextFalse).ValueChanged += OnPropertyValueChanged;
            // Length changes resize the element, so they use the symbol count handler instead of
            // the plain redraw.
            GetProperty(PropertyLength).ValueChanged += OnSymbolCountChanged;
        }

        #region IPrimitiveAssignable

        /// <inheritdoc/>
        public override object Clone()
        {
            var clone = (ElementButton)base.Clone();
            // A clone gets its own renderer so it does not draw into the original element.
            clone._rendering = new ButtonRendering(clone);
            return clone;
        }
        #endregion


        #region IStatable

        /// <inheritdoc/>
        public override void GetState(Stack<object> stack)
        {
            base.GetState(stack);

            var propertyButton = GetProperty(PropertyPressed);
            // The pressed value is pushed after the base state, so SetState pops it first.
            stack.Push(propertyButton.Value);
        }

        /// <inheritdoc/>
        public override void SetState(Stack<object> stack)
        {
            // Pops in reverse of GetState order.
            GetProperty(PropertyPressed).Value = stack.Pop();
            base.SetState(stack);
        }
        #endregion

        #region IUpdatedElement

        /// <summary>The device's two-state list: the texts for off and on, chosen by the pressed value (editable).</summary>
        internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
        {
            var encoding = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage);
            yield return new ComboBoxVisualObject(new VisualBaseProperty[]
            {
                new ConstantProperty((uint)VisualBaseProperty.BindingId.Editable, 1, VariableType.TUINT32),
                GetProperty(PropertyCoordinateX).GetBinding((uint)VisualBaseProperty.BindingId.CoordinateX, buildingFacade),
                GetProperty(PropertyCoordinateY).GetBinding((uint)VisualBaseProperty.BindingId.CoordinateY, buildingFacade),
                BasePropertyElement.GetBinding((uint)VisualBaseProperty.BindingId.TextList,
                    NativeMethods.StringsToBytes(new[] { GetProperty(PropertyTextFalse).Value.ToString(), GetProperty(PropertyTextTrue).Value.ToString() }, encoding),
                    VariableType.TSTRING_ARRAY, buildingFacade),
                GetProperty(PropertyPressed).GetBinding((uint)VisualBaseProperty.BindingId.ListIndex, buildingFacade)
            });
        }

        /// <summary>The pressed variable's simulated value; true when it changed.</summary>
        protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
        {
            var pressed = GetProperty(PropertyPressed);
            if (!(pressed.Value is IVariableDescriptor descriptor))
                return false;

            var program = programItems.Single(item => item.OwnerDocumentId == descriptor.OwnerUniqueId).Program;
            var bytes = descriptor.GetVariable(program).ValueSimulator;
            if (pressed.ValueSimulator.SequenceEqual(bytes))
                return false;

            pressed.ValueSimulator = bytes;
            return true;
        }
        #endregion
    }
}
